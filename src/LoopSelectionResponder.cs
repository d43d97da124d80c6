/*
 * Receives loop start and end times over OSC and re-raises each one as a C# event carrying the
 * timecode. Binding happens in the constructor. A message that arrives while its event has no
 * subscribers is dropped before its argument is read.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class LoopSelectionResponder : ILoopSelectionResponder
    {
        public event Action<float> LoopSelectionStartChanged;
        public event Action<float> LoopSelectionEndChanged;

        public LoopSelectionResponder(IOscReceiver receiver)
        {
            // These addresses match the ones LoopSelectionController sends.
            receiver.Bind("/loop/start/time", OnLoopSelectionStartChanged);
            receiver.Bind("/loop/end/time", OnLoopSelectionEndChanged);
        }

        private void OnLoopSelectionStartChanged(OscMessage message)
        {
            if (LoopSelectionStartChanged == null)
            {
                return;
            }

            var timecode = (float) message.Argument;
            LoopSelectionStartChanged.Invoke(timecode);
        }

        private void OnLoopSelectionEndChanged(OscMessage message)
        {
            if (LoopSelectionEndChanged == null)
            {
                return;
            }

            var timecode = (float) message.Argument;
            LoopSelectionEndChanged.Invoke(timecode);
        }
    }
}
