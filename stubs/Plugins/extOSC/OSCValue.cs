// Stand-in for extOSC's OSCValue (extOSC plug-in): one typed OSC argument (int32, float32 or string).

namespace extOSC
{
    /// <summary>
    /// One OSC argument. Only the property matching Type holds the value; the others keep their
    /// defaults.
    /// </summary>
    public class OSCValue
    {
        private readonly OSCValueType type_;
        private readonly int intValue_;
        private readonly float floatValue_;
        private readonly string stringValue_;

        private OSCValue(OSCValueType type, int intValue, float floatValue, string stringValue)
        {
            type_ = type;
            intValue_ = intValue;
            floatValue_ = floatValue;
            stringValue_ = stringValue;
        }

        /// <summary>
        /// Only int, float and string here; extOSC's OSCValue also holds bool, double, blob and
        /// more.
        /// </summary>
        public static OSCValue Int(int value)
        {
            return new OSCValue(OSCValueType.Int, value, 0f, null);
        }

        public static OSCValue Float(float value)
        {
            return new OSCValue(OSCValueType.Float, 0, value, null);
        }

        public static OSCValue String(string value)
        {
            return new OSCValue(OSCValueType.String, 0, 0f, value);
        }

        public OSCValueType Type
        {
            get { return type_; }
        }

        public int IntValue
        {
            get { return intValue_; }
        }

        public float FloatValue
        {
            get { return floatValue_; }
        }

        public string StringValue
        {
            get { return stringValue_; }
        }

        public override string ToString()
        {
            switch (type_)
            {
                case OSCValueType.Int: return "i:" + intValue_;
                case OSCValueType.Float: return "f:" + floatValue_.ToString(System.Globalization.CultureInfo.InvariantCulture);
                default: return "s:\"" + stringValue_ + "\"";
            }
        }
    }
}
