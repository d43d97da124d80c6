/*
 * Raises one float event when the loop start changes and another when the loop end changes.
 */
using System;

namespace TorlaNor
{
    public interface ILoopSelectionResponder
    {
        event Action<float> LoopSelectionStartChanged;
        event Action<float> LoopSelectionEndChanged;
    }
}
