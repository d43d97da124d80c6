/*
 * Declares playback control for the session: play, stop, play/pause and repeat toggles, timecode
 * setting and frame scrubbing, video loading, and events reporting timecode, loop and play-state
 * changes.
 */
namespace TorlaNor
{
    public interface ITransportController
    {
        bool IsPlaying();

        void LoadVideo();

        float GetVideoFrameRate();

        float GetSessionLength();

        void SetStop();

        void Play();

        void Stop();

        void TogglePlayPause();

        void ToggleRepeat();

        float Timecode { get; }
        void SetTimecode(float timecode);
        void ScrubByFrame(int frameDelta);

        event System.Action<float> TimecodeChanged;

        event System.Action<bool> LoopStateChanged;

        event System.Action<Core.TransportControlCmd> PlayStateChanged;
    }
}
