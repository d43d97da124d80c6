using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a shared value.
    /// A shared value is a generic container which is capable to offer notification callbacks 
    /// if they value has been changed.
    /// </summary>
    public interface ISharedValue<T>
    {
        /// <summary>
        /// Setting a value equal to the current, non-null one raises neither event.
        /// </summary>
        T Value { get; set;}

        /// <summary>
        /// Called when the value was changed to another value. Yielding the new value.
        /// </summary>
        event Action<T> ValueChanged;

        /// <summary>
        /// Called on the same change as ValueChanged, just before it, yielding the old value.
        /// </summary>
        event Action<T> ValueChangedFrom;
    }
}
