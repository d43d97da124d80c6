using System;

namespace TorlaNor
{
    /// <summary>
    /// Level types a certain Track (ATM) can hold.
    /// </summary>
    [Serializable]
    public enum SourceLevelType
    {
        /// <summary>
        /// Serializable, so serialized data stores the integer value; appending members is safer
        /// than reordering them.
        /// </summary>
        Channel,
        Direct,
        Reflections,
        Reverb
    }
}
