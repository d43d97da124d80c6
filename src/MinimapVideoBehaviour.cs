/*
 * Switches a minimap between a half sphere and a 360 sphere video, with a toggle button that is
 * shown only while the video player is ready and the stereo mode is not Video2D. Update checks
 * that condition every frame; when it fails, the half sphere comes back and the toggle is switched
 * off and hidden. Init must run before the first Update, since the check reads the player and
 * settings passed to it.
 */
using TorlaNor.Core;
using TMPro;
using UnityEngine;

namespace TorlaNor
{ 
    /// <summary>
    /// This class holds the behaviour for 360 minimap video pieces.
    /// </summary>
    public class MinimapVideoBehaviour : MonoBehaviour
    {
        [SerializeField] private GameObject sphereVideo;
        [SerializeField] private GameObject halfSphere;
        [SerializeField] private GameObject videoToggle;
        [SerializeField] private ButtonBehaviour videoToggleBehaviour;

        private IVideoPlayer videoPlayer_;
        private IProjectSettings settings_;
        private bool showVideo_ = false;

        public void Init(IVideoPlayer videoPlayer, IInputDevices inputDevices, IProjectSettings settings)
        {
            videoToggle.GetComponentInChildren<SurfaceCursorBehaviour>().Init(inputDevices);
            videoPlayer_ = videoPlayer;
            settings_ = settings;
        }

        private void Update()
        {
            SetToggleState();
        }

        private void SetToggleState()
        {
            if (!videoPlayer_.IsReady() ||
                settings_.VideoStereoMode == Stereoscopy.Video2D)
            {
                // An already hidden toggle means this reset has been done, so it is not repeated
                // each frame.
                if (!videoToggle.activeSelf)
                    return;
                
                sphereVideo.SetActive(false);
                halfSphere.SetActive(true);
                videoToggleBehaviour.Controller.SetToggleState(false);
                videoToggle.SetActive(false);
                showVideo_ = false;
            }
            else
            {
                if (videoToggle.activeSelf)
                    return;
                
                videoToggle.SetActive(true);
            }
        }

        public void UnityEventToggleSphereVideo()
        {
            // Presses are ignored under the same condition that hides the toggle, so showVideo_
            // stays false then.
            if (!videoPlayer_.IsReady() ||
                settings_.VideoStereoMode == Stereoscopy.Video2D)
            {
                return;
            }
            showVideo_ = !showVideo_;
            sphereVideo.SetActive(showVideo_);
            halfSphere.SetActive(!showVideo_);
            videoToggleBehaviour.Controller.SetToggleState(showVideo_);
        }
    }
}
