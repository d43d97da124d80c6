/*
 * Wraps an AVPro Video MediaPlayer behind the program's IMediaPlayer interface. It opens a path or
 * URL without autoplay and passes play and pause through. Times are converted between seconds and
 * the player's milliseconds, and the requested stereoscopy is mapped to AVPro's stereo packing.
 * AVPro events are listened to only while the component is enabled, and are translated into
 * VideoStatus values raised through OnVideoPlayerChanged, with NoVideo raised once at Start.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace TorlaNor
{
    public class AvProMediaPlayer : MonoBehaviour, IMediaPlayer
    {
        [SerializeField] private MediaPlayer mediaPlayer;
        /// <summary>
        /// Only exposed through LatencyThreshold; this class never compares anything against it
        /// itself.
        /// </summary>
        [SerializeField] private float latencyThreshold = .1f;

        public float LatencyThreshold
        {
            get { return latencyThreshold; }
        }

        /// <summary>
        /// Initialised with an empty delegate so the event can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event OnMediaPlayerChanged OnVideoPlayerChanged = delegate { };

        public void Open(string videoUrl)
        {
            // The final false is AVPro's autoplay flag, so the video stays still after opening
            // until Play is called.
            mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, videoUrl, false);
        }

        public void Play()
        {
            mediaPlayer.Play();
        }

        /// <summary>
        /// Pauses rather than closing, so the media stays loaded and the current position is kept.
        /// </summary>
        public void Stop()
        {
            mediaPlayer.Pause();
        }

        public bool IsPlaying()
        {
            return mediaPlayer.Control.IsPlaying();
        }

        public float CurrentTime
        {
            // Milliseconds divided by 1000 give seconds, e.g. 2500 ms reads as 2.5; the setter
            // reverses this, so setting 2.5 seeks to 2500 ms.
            get { return mediaPlayer.Control.GetCurrentTimeMs() / 1000; }
            set { mediaPlayer.Control.Seek(value * 1000); }
        }

        public float Length
        {
            get { return mediaPlayer.Info.GetDurationMs() / 1000; }
        }

        public float FrameRate
        {
            get { return mediaPlayer.Info.GetVideoFrameRate(); }
        }

        public void SetStereoscopy(Stereoscopy stereoscopy)
        {
            switch (stereoscopy)
            {
                case Stereoscopy.None:
                    mediaPlayer.m_StereoPacking = StereoPacking.None;
                    break;
                case Stereoscopy.LeftRight:
                    mediaPlayer.m_StereoPacking = StereoPacking.LeftRight;
                    break;
                case Stereoscopy.TopBottom:
                    mediaPlayer.m_StereoPacking = StereoPacking.TopBottom;
                    break;
                // Any other stereoscopy value falls back to no stereo packing, the same as None.
                default:
                    mediaPlayer.m_StereoPacking = StereoPacking.None;
                    break;
            }
        }

        private void Start()
        {
            OnVideoPlayerChanged(VideoStatus.NoVideo);
        }

        private void OnEnable()
        {
            mediaPlayer.Events.AddListener(AvProEvent);
        }

        private void OnDisable()
        {
            mediaPlayer.Events.RemoveListener(AvProEvent);
        }

        private void AvProEvent(MediaPlayer player, MediaPlayerEvent.EventType eventType, ErrorCode errorCode)
        {
            // Only four event types are handled and the rest are ignored; ReadyToPlay and
            // FirstFrameReady both report Ready, so listeners can receive Ready twice for one
            // video.
            switch (eventType)
            {
                case MediaPlayerEvent.EventType.ReadyToPlay:
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    OnVideoPlayerChanged(VideoStatus.Ready);
                    break;
                case MediaPlayerEvent.EventType.Error:
                    OnVideoPlayerChanged(VideoStatus.Error);
                    break;
                case MediaPlayerEvent.EventType.Closing:
                    OnVideoPlayerChanged(VideoStatus.NoVideo);
                    break;
            }
        }
    }
}
