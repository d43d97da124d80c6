using System;

namespace TorlaNor
{
    /// <summary>
    /// Tells two presses in quick succession apart from single ones.
    /// </summary>
    public interface IDoublePressDetector
    {
        event Action DoublePressed;
        void Press();
    }
}
