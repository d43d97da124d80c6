using System;

namespace TorlaNor
{
    /// <summary>
    /// This enum indicates the various types of stereoscopic settings ranging from 2D 
    /// to stereoscopic left/right or top/bottom.
    /// </summary>
    [Serializable]
    public enum Stereoscopy
    {
        /// <summary>
        /// None is 0 and is therefore the default; Video2D is a separate, explicit 2D setting.
        /// </summary>
        None,
        LeftRight,
        TopBottom,
        Video2D
    }
}
