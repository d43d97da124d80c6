/*
 * Wraps a media player behind the video player interface. It caches the latest status from the
 * media player and re-raises it as OnVideoChanged, so IsReady reports whether the last status was
 * Ready. Play, GetLength and GetFrameRate swallow media player exceptions; GetLength then returns
 * 0 and GetFrameRate returns 30 fps.
 */
using UnityEngine;

namespace TorlaNor
{
    public class VrVideoPlayer : IVideoPlayer
    {
        private const float DEFAULT_FRAME_RATE = 30f;
        private float lastSeekTime_;
        private bool isPlaying_;

        private readonly IMediaPlayer mediaPlayer_;
        private VideoStatus status_;

        public event OnVideoChanged OnVideoChanged = _ => { };

        public VrVideoPlayer(IMediaPlayer player)
        {
            mediaPlayer_ = player;
            mediaPlayer_.OnVideoPlayerChanged += OnMediaStatusChanged;
        }
        
        public void LoadVideo(string url)
        {
            mediaPlayer_.Open(url);
        }

        public bool IsReady()
        {
            return status_ == VideoStatus.Ready;
        }

        public void Play()
        {
            try {
                mediaPlayer_.Play();
            }
            catch {
                // ignored
            }
        }

        public void Stop()
        {
            mediaPlayer_.Stop();
        }

        public void JumpToTimecode(float position)
        {
            // While playing, a target within LatencyThreshold of the current time is skipped:
            // CurrentTime 10.00, target 10.03 and threshold 0.05 leave playback alone; when not
            // playing, every call seeks.
            if(Mathf.Abs(mediaPlayer_.CurrentTime - position) <= mediaPlayer_.LatencyThreshold 
               && mediaPlayer_.IsPlaying()) {

                return;
            }
            mediaPlayer_.CurrentTime = position;
        }

        public float GetLength()
        {
            try {
                return mediaPlayer_.Length;
            }
            catch {
                return 0;
            }
        }

        public float GetFrameRate()
        {
            try {
                var rate = mediaPlayer_.FrameRate;
                // A reported rate of zero or below falls back to 30.
                return rate > 0 ? mediaPlayer_.FrameRate : DEFAULT_FRAME_RATE;
            }
            catch {
                // ignored
            }
            return DEFAULT_FRAME_RATE;
        }

        public void SetStereoscopy(Stereoscopy stereoscopy)
        {
            mediaPlayer_.SetStereoscopy(stereoscopy);
        }

        private void OnMediaStatusChanged(VideoStatus status)
        {
            status_ = status;
            OnVideoChanged(status);
        }
    }
}
