// Stand-in for AVPro Video's MediaPlayer component with its events, control and info interfaces
// and enums (RenderHeads.Media.AVProVideo). It decodes nothing: opening a path keeps the path,
// and an existing, non-empty file counts as a video of fixed plain properties, 60 s long at
// 30 frames a second (StandInDurationMs, StandInFrameRate). Play and Pause keep the play state;
// while playing, the time advances with Time.deltaTime up to the end, where playing stops; Seek
// moves the time. Own code, written from the project's callers.

using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public enum StereoPacking
    {
        None,
        TopBottom,
        LeftRight,
    }

    public enum ErrorCode
    {
        None = 0,
        LoadFailed = 1,
    }

    public interface IMediaControl
    {
        bool IsPlaying();

        float GetCurrentTimeMs();

        void Seek(float timeMs);
    }

    public interface IMediaInfo
    {
        float GetDurationMs();

        float GetVideoFrameRate();
    }

    /// <summary>Raised with the player, what happened, and the error (None unless Error).</summary>
    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType
        {
            ReadyToPlay,
            FirstFrameReady,
            Error,
            Closing,
        }
    }

    /// <summary>
    /// OpenVideoFromFile closes the media that was open, then opens the path. Its events are
    /// raised in the player's next Update, as a real player raises them once loading is done (so
    /// listeners that subscribe in OnEnable after the open still get them): Closing when a media
    /// was open before, or when the path is empty (an empty path opens nothing); then ReadyToPlay
    /// and FirstFrameReady for an existing, non-empty file; Error (LoadFailed) for any other path.
    /// Control and Info work on the opened media at once; with none open the time stays 0, Play
    /// does nothing, and the duration and frame rate are 0.
    /// </summary>
    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
        }

        /// <summary>The length every opened video has here.</summary>
        public const float StandInDurationMs = 60000f;

        /// <summary>The frame rate every opened video has here.</summary>
        public const float StandInFrameRate = 30f;

        public StereoPacking m_StereoPacking = StereoPacking.None;

        private MediaPlayerEvent events_;
        private string videoPath_;
        private bool open_;
        private bool playing_;
        private float timeMs_;
        private readonly Queue<MediaPlayerEvent.EventType> pending_ = new Queue<MediaPlayerEvent.EventType>();

        public MediaPlayerEvent Events
        {
            get { return events_ ?? (events_ = new MediaPlayerEvent()); }
        }

        public IMediaControl Control
        {
            get { return this; }
        }

        public IMediaInfo Info
        {
            get { return this; }
        }

        /// <summary>The path of the last OpenVideoFromFile, or null before the first.</summary>
        public string VideoPath
        {
            get { return videoPath_; }
        }

        /// <summary>True when the path opened; its events follow in the next Update.</summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            var closing = open_ || pending_.Count > 0 || string.IsNullOrEmpty(path);
            pending_.Clear();
            videoPath_ = path;
            open_ = false;
            playing_ = false;
            timeMs_ = 0f;
            if (closing)
            {
                pending_.Enqueue(MediaPlayerEvent.EventType.Closing);
            }
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!IsVideoFile(path))
            {
                pending_.Enqueue(MediaPlayerEvent.EventType.Error);
                return false;
            }
            open_ = true;
            playing_ = autoPlay;
            pending_.Enqueue(MediaPlayerEvent.EventType.ReadyToPlay);
            pending_.Enqueue(MediaPlayerEvent.EventType.FirstFrameReady);
            return true;
        }

        public void Play()
        {
            if (open_)
            {
                playing_ = true;
            }
        }

        public void Pause()
        {
            playing_ = false;
        }

        bool IMediaControl.IsPlaying()
        {
            return playing_;
        }

        float IMediaControl.GetCurrentTimeMs()
        {
            return timeMs_;
        }

        /// <summary>Moves the time, kept within the video; nothing to move with no video open.</summary>
        void IMediaControl.Seek(float timeMs)
        {
            if (open_)
            {
                timeMs_ = Mathf.Clamp(timeMs, 0f, StandInDurationMs);
            }
        }

        float IMediaInfo.GetDurationMs()
        {
            return open_ ? StandInDurationMs : 0f;
        }

        float IMediaInfo.GetVideoFrameRate()
        {
            return open_ ? StandInFrameRate : 0f;
        }

        private void Update()
        {
            while (pending_.Count > 0)
            {
                var eventType = pending_.Dequeue();
                var errorCode = eventType == MediaPlayerEvent.EventType.Error ? ErrorCode.LoadFailed : ErrorCode.None;
                Events.Invoke(this, eventType, errorCode);
            }
            if (playing_)
            {
                timeMs_ += Time.deltaTime * 1000f;
                if (timeMs_ >= StandInDurationMs)
                {
                    timeMs_ = StandInDurationMs;
                    playing_ = false;
                }
            }
        }

        private static bool IsVideoFile(string path)
        {
            try
            {
                var file = new FileInfo(path);
                return file.Exists && file.Length > 0;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
