using TorlaNor;

namespace TorlaNor
{
    public class EnvironmentManager
    {
        private readonly IEnvironment environment_;
        private readonly IProjectSettings projectSettings_;

        public EnvironmentManager(IEnvironment environment, IVideoPlayer videoPlayer, IProjectSettings projectSettings)
        {
            environment_ = environment;
            projectSettings_ = projectSettings;
            
            videoPlayer.OnVideoChanged += VideoPlayerOnVideoStatusChange;
        }

        /// <summary>
        /// Only the Ready status shows a video screen. 2D video keeps the start room around the
        /// flat screen; any other stereo mode replaces the room with the 360 screen. Every other
        /// status returns to the start room with both screens hidden.
        /// </summary>
        private void VideoPlayerOnVideoStatusChange(VideoStatus status)
        {
            if (status == VideoStatus.Ready)
            {
                if (projectSettings_.VideoStereoMode == Stereoscopy.Video2D)
                {
                    environment_.ShowStartRoom();
                    environment_.Show2dVideoScreen();
                    environment_.Hide360VideoScreen();
                }
                else
                {
                    environment_.HideStartRoom();
                    environment_.Hide2dVideoScreen();
                    environment_.Show360VideoScreen();
                }
            }
            else
            {
                environment_.ShowStartRoom();
                environment_.Hide2dVideoScreen();
                environment_.Hide360VideoScreen();
            }
        }
    }
}
