using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a zero-decibel position.
    /// A zero-decibel position is the description of a speaker position within three-dimensional space.
    /// As an offset a zero-decibel position is used to describe the deviation from a certain loudspeaker that is used 
    /// to reproduce a sound.
    /// </summary>
    public interface IZeroDbPosition
    {
        /// <summary>
        /// Read-only position; ZeroDbPositionChanged reports updates.
        /// </summary>
        float Position { get;}
        event Action ZeroDbPositionChanged;
    }
}
