/*
 * Turns timeline marker actions into OSC messages. Local x positions are converted to timecodes by
 * the timeline utility, and zero-based marker ids become one-based addresses.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class MarkerController : IMarkerController
    {
        private readonly ITimelineUtility timelineUtility_;
        private readonly IOscTransmitter transmitter_;

        public MarkerController(ITimelineUtility timelineUtility, IOscTransmitter transmitter)
        {
            timelineUtility_ = timelineUtility;
            transmitter_ = transmitter;
        }

        public void CreateMarker()
        {
            // The marker is added at the timeline's current timecode, not at a pointer position.
            var timecode = timelineUtility_.GetTimecode();
            transmitter_.Send(new OscMessage("/marker/addAt", timecode));
        }

        public void JumpToMarker(int markerId)
        {
            // A zero-based id becomes a one-based address: id 0 sends "/marker/1" with no
            // argument.
            transmitter_.Send(new OscMessage(string.Format("/marker/{0}", markerId + 1)));
        }

        public void SetMarkerTimecode(float markerPositionX, int markerNumber)
        {
            var timecode = timelineUtility_.GetTimecodeFromLocalPosition(markerPositionX);

            var address = string.Format("/marker/{0}/time", markerNumber + 1);

            transmitter_.Send(new OscMessage(address, timecode));
        }

        /// <summary>
        /// This moves only the playhead; the marker's own time is sent by SetMarkerTimecode.
        /// </summary>
        public void SetTimecodeToDraggedMarker(float markerPositionX)
        {
            var timecode = timelineUtility_.GetTimecodeFromLocalPosition(markerPositionX);
            transmitter_.Send(new OscMessage("/time", timecode));
        }

        public void DeleteMarkerById(int markerId)
        {
            var address = string.Format("/marker/{0}/delete", markerId + 1);

            transmitter_.Send(new OscMessage(address));
        }
    }
}
