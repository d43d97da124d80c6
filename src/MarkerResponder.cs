/*
 * Turns incoming OSC messages for one marker slot into typed events. A string argument becomes an
 * optional marker number, and a float argument becomes a timecode.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor {
    public class MarkerResponder : IMarkerResponder {
        public event Action<int?> MarkerNumberChanged;
        public event Action<float> MarkerTimecodeChanged;

        public MarkerResponder ( IOscReceiver receiver, int index ) {
            // Paths are numbered from 1, so index 0 binds the paths for marker 1.
            var numberAddress = string.Format( "/marker/{0}/number/str", index + 1 );
            var timecodeAddress = string.Format( "/marker/{0}/time", index + 1 );

            receiver.Bind( numberAddress, OnMarkerNumberChanged );
            receiver.Bind( timecodeAddress, OnMarkerTimecodeChanged );
        }

        private void OnMarkerNumberChanged ( OscMessage message ) {
            // While nothing subscribes, messages are dropped and their argument is never read.
            if ( MarkerNumberChanged == null ) {
                return;
            }

            var numberString = (string)message.Argument;
            int? number = null;
            
            // An empty string becomes null, meaning no marker. Any other text goes through
            // int.Parse, which throws on text that is not an integer.
            if( numberString != string.Empty ) {
                number = int.Parse( numberString );
            }
            
            MarkerNumberChanged.Invoke( number );
        }

        private void OnMarkerTimecodeChanged ( OscMessage message ) {
            if ( MarkerTimecodeChanged == null ) {
                return;
            }

            float timestamp = (float)message.Argument;
            MarkerTimecodeChanged.Invoke( timestamp );
        }
    }
}
