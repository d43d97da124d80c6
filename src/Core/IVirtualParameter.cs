using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a virtual parameter.
    /// A virtual parameter is a mapping entity that represents one bit of a 
    /// real physical DAW parameter. Since SPAT-CON is modelled as a universal 
    /// plugin for the DAW, it is necessary to define virtual assets that are anticipated
    /// to be modified within the VR.
    /// </summary>
    public interface IVirtualParameter:IDisposable
    {
        /// <summary>
        /// Write-only touch state sent to the DAW.
        /// </summary>
        int TouchState { set;}
        float Value { get; set;}
        event Action ValueChanged;
        /// <summary>
        /// Raised when the parameter stops being usable.
        /// </summary>
        event Action Disabled;
    }
}
