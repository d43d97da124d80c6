/*
 * Raises a marker number, as an int? that a handler may receive as null, and a float marker
 * timecode, each through its own event.
 */
using System;

namespace TorlaNor
{
    public interface IMarkerResponder
    {
        event Action<int?> MarkerNumberChanged;
        event Action<float> MarkerTimecodeChanged;
    }
}
