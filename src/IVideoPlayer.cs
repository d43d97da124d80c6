namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for the a VideoPlayer.
    /// </summary>
    public interface IVideoPlayer
    {
        /// <summary>
        /// This method indicates if the VideoPlayer is ready to play back a video.
        /// </summary>
        /// <returns><c>true</c>, if ready <c>false</c> otherwise.</returns>
        bool IsReady();

        /// <summary>
        /// This method starts the play back of an already loaded video at the position that was 
        /// previously aligned to by the internal algorithm of the VideoPlaer.
        /// </summary>
        void Play();

        /// <summary>
        /// This method stops a running video playback.
        /// </summary>
        void Stop();

        /// <summary>
        /// This method jumps to a certain time code,
        /// </summary>
        /// <param name="tc">Tc.</param>
        void JumpToTimecode(float tc);

        /// <summary>
        /// This method loads a video from a certain URL location in the file-system.
        /// </summary>
        /// <param name="url">URL.</param>
        void LoadVideo(string url);

        /// <summary>
        /// This method configures the stereoscopy of the loaded media (2D; LR; TB).
        /// </summary>
        /// <param name="stereoscopy">Stereoscopy.</param>
        void SetStereoscopy(Stereoscopy stereoscopy);

        /// <summary>
        /// This method indicates the length of the media in float format (seconds).
        /// </summary>
        /// <returns>The length.</returns>
        float GetLength();

        /// <summary>
        /// This method indicates the frame rate (frames per second) of the loaded media.
        /// </summary>
        /// <returns>The frame rate.</returns>
        float GetFrameRate();

        /// <summary>
        /// This is an event which gets triggered when a new media is loaded 
        /// including the change of stereoscopy or the recall of a video that is
        /// already loaded.
        /// </summary>
        event OnVideoChanged OnVideoChanged;
    }

    /// <summary>
    /// This enum indicates the different states in which a loaded media can be.
    /// </summary>
    public enum VideoStatus
    {
        /// <summary>
        /// Reported through OnVideoChanged; Ready means the media loaded and can be played.
        /// </summary>
        Ready,
        /// <summary>
        /// Loading or decoding of the media failed.
        /// </summary>
        Error,
        /// <summary>
        /// No media is loaded, which is a different case from a failed load.
        /// </summary>
        NoVideo
    }

    /// <summary>
    /// A delegate which contains the reference to the method that gets 
    /// triggered through UnityEngine.Events when a video/media has changed.
    /// </summary>
    /// <param name="status">Status.</param>
    public delegate void OnVideoChanged(VideoStatus status);

    /// <summary>
    /// A delegate which contains the reference to the method that gets 
    /// triggered through UnityEngine.Events when a MediaPlayer state is changed.
    /// </summary>
    /// <param name="status">Status.</param>
    public delegate void OnMediaPlayerChanged(VideoStatus status);
}
