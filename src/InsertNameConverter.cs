namespace TorlaNor
{
    public class InsertNameConverter
    {
        private const string RALVARA_PRO_SUFFIX  = "ralvara pro";
        private const string AMBIX_ROTATOR_SUFFIX= "ambix_rotator_o";

        public InsertNameConverter()
        {
        }

        /// <summary>
        /// Matching ignores case and looks for the marker anywhere in the insert name; the ralvaRa
        /// Pro check runs first and wins if both match.
        /// </summary>
        public static PlugInType ToPlugInType(string insertName)
        {
            // Throws on a null name; only an empty name maps to Unknown.
            string lowerCaseName = insertName.ToLower();
            if(lowerCaseName.Equals(string.Empty)) {
                return PlugInType.Unknown; 
            }
            if(lowerCaseName.Contains(RALVARA_PRO_SUFFIX)) {
                return PlugInType.RalvaRaPro;
            }
            if(lowerCaseName.Contains(AMBIX_ROTATOR_SUFFIX)) {
                return PlugInType.AmbixRotator;
            }
            return PlugInType.Foreign;
        }
    }
}
