/*
 * Plays video opened from a URL, with stereoscopy set separately. CurrentTime can be read and
 * written, while length, frame rate and latency threshold are read-only.
 */
namespace TorlaNor
{
    public interface IMediaPlayer
    {
        float CurrentTime { get; set; }
        float Length { get; }
        float FrameRate { get; }
        float LatencyThreshold { get; }
        event OnMediaPlayerChanged OnVideoPlayerChanged;
        void Open(string videoUrl);
        void Play();
        void SetStereoscopy(Stereoscopy stereoscopy);
        void Stop();
        bool IsPlaying();
    }
}
