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
        /// ValueChanged fires only on a real change, and ValueChangedFrom fires on every set.
        /// </summary>
        T Value { get; set;}

        /// <summary>
        /// Called when the value was changed to another value. Yielding the new value.
        /// </summary>
        event Action<T> ValueChanged;

        /// <summary>
        /// Same as value changed, but called in any case, if Value is set.
        /// </summary>
        event Action<T> ValueChangedFrom;
    }
}
