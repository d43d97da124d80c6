/*
 * Creates, deletes and jumps to timeline markers by int id. It also sets a marker's timecode from
 * a float x position, either by marker number or for the marker being dragged.
 */
namespace TorlaNor
{
    public interface IMarkerController
    {
        void CreateMarker();
        void DeleteMarkerById(int markerId);
        void JumpToMarker(int markerId);
        void SetMarkerTimecode(float markerPositionX, int markerNumber);
        void SetTimecodeToDraggedMarker(float markerPositionX);
    }

}
