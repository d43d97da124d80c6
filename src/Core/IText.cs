using System;

namespace TorlaNor.Core 
{
    /// <summary>
    /// This interface serves as a meta description for a certain text that can be represented through 
    /// an element within the VR system.
    /// </summary>
    public interface IText:IDisposable{
        /// <summary>
        /// Read-only; NameChanged is raised when the DAW sends a new name.
        /// </summary>
        string Value { get;}
        event Action NameChanged;
    }
}
