using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a GC-free string.
    /// A GC-free string in this context describes a string that does not needs a new memory allocation 
    /// and therefore does not need to be collected by the garbage-collector.
    /// </summary>
    public interface IGcFreeString
    {
        /// <summary>
        /// Reused string buffer; it should be read again after every Format call instead of being
        /// stored.
        /// </summary>
        string String { get;}
        /// <summary>
        /// Overloads take an int or a float, so no boxing allocation occurs.
        /// </summary>
        void FormatFromDataType(string format, int value);
        void FormatFromDataType(string format, float value);
    }
}
