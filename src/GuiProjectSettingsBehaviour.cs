/*
 * Binds the project-settings panel to the project model. Init stores the shared services and
 * subscribes to headset, video and settings events. After that, each settings change refreshes the
 * panel's fields, and each UI callback writes one value back to the project settings or drives the
 * transport and video player. Typed timecodes are converted with TimecodeFormatter, and input that
 * fails to parse falls back to the last value received from the settings. Picking a video sets a
 * flag so that the next Ready status copies that video's length into the session length, while the
 * file dialogs block key input while open and briefly after.
 */
using UnityEngine;
using UnityEngine.UI;
using SFB;
using System.IO;
using System.Collections;
using TorlaNor.Core;

namespace TorlaNor
{
    public class GuiProjectSettingsBehaviour : MonoBehaviour
    {
        [SerializeField]
        private InputField videoOffsetInputField;

        [SerializeField]
        private InputField projectNameText;

        [SerializeField]
        private InputField videoNameText;

        [SerializeField]
        private Slider fovSlider;

        [SerializeField]
        private Dropdown stereoscopyDropdown;

        [SerializeField]
        private Dropdown backgroundDropdown;

        [SerializeField]
        private Dropdown speakerSetupDropdown;

        [SerializeField]
        private InputField sessionLengthInputField;

        [SerializeField]
        private Toggle sendHeadRotationRalvaRaToggle;

        [SerializeField]
        private Toggle vrToggle;

        [SerializeField]
        private Toggle equirectangularViewToggle;

        [SerializeField]
        private Toggle camera3dViewToggle;

        /// <summary>
        /// These are set only in Init, and every handler and callback below depends on them, so
        /// Init must run before any UI event fires.
        /// </summary>
        private IApplicationSettings applicationSettings_;
        private IProjectSettings projectSettings_;
        private ITransportController transportController_;
        private IBackgroundSelection backgroundSelection_;
        private ISpeakerSetupSelection speakerSetupSelection_;
        private IVideoPlayer videoPlayer_;
        private ICamera2d camera2d_;
        /// <summary>
        /// These are copies taken at the last settings change. lastOffset_ and lastSessionLen_ are
        /// the fallbacks when typed timecodes fail to parse, and projectPath_ decides whether Save
        /// needs a dialog.
        /// </summary>
        private string projectPath_;
        private string projectName_;
        private float lastOffset_;
        private float lastSessionLen_;
        /// <summary>
        /// Set when a video is picked through the dialog and cleared on the next Ready or Error
        /// status, so only a user-picked video overwrites the session length.
        /// </summary>
        private bool loadingFromGui_;
        /// <summary>
        /// A single filter that limits the open-video dialog to the listed container extensions.
        /// </summary>
        private readonly ExtensionFilter[] allowedVideoExtensions_ =
        {
            new ExtensionFilter("Video Files: ", "mov", "mp4", "m4v", "avi", "mkv", "ts", "webm", "flv", "vob", "ogg", "ogv", "mpg", "wmv", "3gp")
        };

        private void Start()
        {
            // camera2d_ is assigned in Init, so Init must be called before Unity runs Start; the
            // toggle then mirrors whether the equirectangular screen is currently active.
            equirectangularViewToggle.isOn = camera2d_.EquirectangularVideoScreen.activeSelf;
        }

        public void Init(IApplicationSettings applicationSettings, IProjectSettings projectSettings, ITransportController transportController, IVideoPlayer videoPlayer, IBackgroundSelection backgroundSelection, ICamera2d camera2d, ISpeakerSetupSelection speakerSetupSelection, IHmdConnection hmdConnection)
        {
            projectSettings_ = projectSettings;
            backgroundSelection_ = backgroundSelection;
            speakerSetupSelection_ = speakerSetupSelection;
            applicationSettings_ = applicationSettings;
            transportController_ = transportController;
            videoPlayer_ = videoPlayer;
            camera2d_ = camera2d;
            // A missing headset and a disconnection share one handler.
            hmdConnection.HmdConnected += OnDevicePresent;
            hmdConnection.HmdNotConnected += OnNoDevicePresent;
            hmdConnection.HmdDisconnected += OnNoDevicePresent;
            // The high-res settings are read once here; later settings changes do not reapply
            // them.
            SetHighResCamera(projectSettings);
            videoPlayer_.OnVideoChanged += VideoPlayerOnVideoChanged;
            projectSettings.ProjectSettingsChanged += OnProjectSettingsChanged;
        }

        private void VideoPlayerOnVideoChanged(VideoStatus status)
        {
            switch (status)
            {
                case VideoStatus.Ready:
                    videoNameText.text = projectSettings_.VideoFilename;
                    videoNameText.textComponent.color = Color.white;

                    if (loadingFromGui_)
                    {
                        // The length in seconds is formatted at the player's frame rate and then
                        // passed through the same handler a typed session length uses, so it is
                        // parsed back at the transport's frame rate and stored in the project
                        // settings.
                        var seconds = videoPlayer_.GetLength();
                        var timecode = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(seconds, videoPlayer_.GetFrameRate());
                        sessionLengthInputField.text = timecode;
                        UnityEventSetSessionLength(sessionLengthInputField.text);
                        // Cleared so that a later reload, such as one after opening a project,
                        // keeps the project's own session length.
                        loadingFromGui_ = false;
                    }
                    break;
                case VideoStatus.Error:
                    videoNameText.text = "Error!";
                    videoNameText.textComponent.color = Color.red;
                    // A picked video that fails leaves a later project's video its saved length.
                    loadingFromGui_ = false;
                    break;
                case VideoStatus.NoVideo:
                    videoNameText.text = string.Empty;
                    videoNameText.textComponent.color = Color.white;
                    break;
            }
        }

        /// <summary>
        /// Video2D mode shrinks the display and fits it; other modes use unit scale and
        /// stretch. A background other than Cinema or Studio leaves the equirectangular screen as
        /// it was.
        /// </summary>
        private void SetEquirectangular2dVideoScreen()
        {
            if (stereoscopyDropdown.value == (int)Stereoscopy.Video2D)
            {
                switch (backgroundDropdown.value)
                {
                    case (int)Background.Cinema:
                        camera2d_.BackgroundVideoScreenBehaviour.SetCinemaVideoScreenEqui();
                        break;
                    case (int)Background.Studio:
                        camera2d_.BackgroundVideoScreenBehaviour.SetStudioVideoScreenEqui();
                        break;
                }

                // 20.4/100 gives 0.204 of unit scale on X and Y; Z stays 1.
                camera2d_.DisplayUGUI.transform.localScale = new Vector3(20.4f/100f, 20.4f/100f, 1f);
                camera2d_.DisplayUGUI._scaleMode = ScaleMode.ScaleToFit;
            }
            else
            {
                camera2d_.BackgroundVideoScreenBehaviour.SetDefaultVideoScreenEqui();
                
                camera2d_.DisplayUGUI.transform.localScale = Vector3.one;
                camera2d_.DisplayUGUI._scaleMode = ScaleMode.StretchToFill;
                
            }
        }

        /// <summary>
        /// This does nothing unless the stereoscopy dropdown holds Video2D.
        /// </summary>
        private void SetVr2dVideoScreen()
        {
            if (stereoscopyDropdown.value != (int)Stereoscopy.Video2D)
            {
                return;
            }

            switch (backgroundDropdown.value)
            {
                case (int)Background.Cinema:
                    camera2d_.BackgroundVideoScreenBehaviour.SetCinemaVideoScreenVr();
                    break;
                case (int)Background.Studio:
                    camera2d_.BackgroundVideoScreenBehaviour.SetStudioVideoScreenVr();
                    break;
            }
        }

        void OnProjectSettingsChanged(IProjectSettings settings)
        {
            lastOffset_ = settings.TimecodeOffset;
            lastSessionLen_ = settings.SessionLength;
            projectPath_ = settings.ProjectPath;
            projectName_ = settings.GetProjectName();
            projectNameText.text = settings.GetProjectName();
            videoNameText.text = settings.VideoFilename;
            // In Unity UI, assigning value, isOn or text from code raises the control's
            // onValueChanged when the value differs, so any callbacks wired to these controls run
            // during this refresh too.
            stereoscopyDropdown.value = (int)settings.VideoStereoMode;
            backgroundDropdown.value = settings.Background;
            // This reads both dropdowns' values, so it must follow the assignments above.
            SetEquirectangular2dVideoScreen();
            speakerSetupDropdown.value = settings.SpeakerSetup;
            // Session length and offset are shown at the video player's frame rate, while typed
            // values are parsed at the transport's frame rate.
            sessionLengthInputField.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(lastSessionLen_, videoPlayer_.GetFrameRate());
            videoOffsetInputField.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(settings.TimecodeOffset, videoPlayer_.GetFrameRate());
            fovSlider.value = settings.CameraFov;
            sendHeadRotationRalvaRaToggle.isOn = settings.SendHeadRotationRalvaRa;
        }

        /*
         * High resolution camera settings
         */
        private void SetHighResCamera(IProjectSettings settings)
        {
            // The high-res camera is shown or hidden by the setting, and its field of view is
            // applied only when it ends up active.
            camera2d_.HighResCameraObj.SetActive(settings.ShowHighResVr);
            if (camera2d_.HighResCameraObj.activeSelf)
            {
                camera2d_.HighResCamera.fieldOfView = settings.HighResCameraFov;
            }
        }

        /*
         * UI events: project settings
         */
        public void UnityEventSetSendingHeadRotationToRalvaRa(bool shouldSendHeadRotation)
        {
            projectSettings_.SendHeadRotationRalvaRa = shouldSendHeadRotation;
        }

        public void UnityEventSetVideoOffset(string offsetString)
        {
            float offsetInSeconds;
            // If the text fails to parse, the offset reverts to lastOffset_, the value from the
            // last settings change, instead of taking a partial result.
            bool result = TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds(offsetString, transportController_.GetVideoFrameRate(), out offsetInSeconds);
            projectSettings_.TimecodeOffset = result ? offsetInSeconds : lastOffset_;
        }

        public void UnityEventSetVideoOffsetToCurrentPosition()
        {
            // Takes the transport's current timecode in seconds as the new offset; no parsing is
            // involved.
            projectSettings_.TimecodeOffset = transportController_.Timecode;
        }

        public void UnityEventResetVideoOffset()
        {
            // Converts the zero timecode through the same parser used for typed offsets; its
            // success flag is ignored.
            TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("00:00:00:00", transportController_.GetVideoFrameRate(), out var offsetInSeconds);
            projectSettings_.TimecodeOffset = offsetInSeconds;
        }

        public void UnityEventSetSessionLength(string sessionLengthString)
        {
            float sessionLengthInSeconds;
            // As with the offset, unparsable text falls back to lastSessionLen_.
            bool result = TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds(sessionLengthString, transportController_.GetVideoFrameRate(), out sessionLengthInSeconds);
            projectSettings_.SessionLength = result ? sessionLengthInSeconds : lastSessionLen_;
        }

        public void UnityEventSetVideoStereoscopy(int stereoscopyEnum)
        {
            // Playback is stopped first because the video is reloaded below in the new stereo
            // mode.
            transportController_.SetStop();
            // Both screen helpers read the dropdown rather than the argument, and Unity has
            // already updated the dropdown when it invokes this callback.
            SetVr2dVideoScreen();
            SetEquirectangular2dVideoScreen();
            projectSettings_.VideoStereoMode = (Stereoscopy)stereoscopyEnum;
            videoPlayer_.SetStereoscopy((Stereoscopy)stereoscopyEnum);
            // Reloading the same path makes the player open it again with the stereoscopy just
            // set.
            videoPlayer_.LoadVideo(projectSettings_.VideoPath);
        }

        public void UnityEventSetBackground(int backgroundIndex)
        {
            projectSettings_.Background = backgroundIndex;
            // The background selector receives the current stereoscopy dropdown index along with
            // the background index.
            backgroundSelection_.SetBackground(backgroundIndex, stereoscopyDropdown.value);
        }

        public void UnityEventSetSpeakerSetup(int speakerSetupIndex)
        {
            projectSettings_.SpeakerSetup = speakerSetupIndex;
            speakerSetupSelection_.SetSpeakerSetup(speakerSetupIndex);
        }

        public void UnityEventSetFov(float fov)
        {
            projectSettings_.CameraFov = fov;
        }

        public void UnityEventSaveProject()
        {
            // A path of four characters or fewer counts as no saved location and goes through the
            // Save As dialog. projectPath_ is filled by settings changes and by Save As.
            if (projectPath_.Length <= 4)
            {
                UnityEventSaveProjectAs();
            }
            else
            {
                projectSettings_.WriteToFile(projectPath_);
            }
        }

        public void UnityEventSaveProjectAs()
        {
            // The dialog opens in the most recent project directory, or in the user's Documents
            // folder when none is recorded.
            string path = applicationSettings_.MostRecentProjectDirectory();
            if (string.IsNullOrEmpty(path))
            {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            }

            // The save panel call returns only after the dialog closes. Key input stays blocked
            // through it and for 0.2 seconds afterwards, through the coroutine.
            BlockKeyInput();
            string savePath = StandaloneFileBrowser.SaveFilePanel("save torlanor project as", path, projectName_, "spatcon");
            StartCoroutine(UnblockKeyInput());
            // A cancelled dialog gives an empty path, so nothing is written and no state changes.
            if (string.IsNullOrEmpty(savePath))
            {
                return;
            }

            projectSettings_.WriteToFile(savePath);

            // The name field shows the file name without its extension, and the full path becomes
            // the target of later plain Saves.
            string filename = Path.GetFileNameWithoutExtension(savePath);
            projectNameText.text = filename;
            applicationSettings_.AddProjectToHistory(savePath);
            projectPath_ = savePath;
        }

        private void BlockKeyInput()
        {
            UnityInputWrapper.BlockInput = true;
        }

        private IEnumerator UnblockKeyInput()
        {
            // WaitForSeconds counts scaled game time before input is released.
            yield return new WaitForSeconds(0.2f);
            UnityInputWrapper.BlockInput = false;
        }

        private void OnDevicePresent()
        {
            // A connected headset switches the VR toggle on and lets the user change it.
            vrToggle.isOn = true;
            vrToggle.interactable = true;
        }

        private void OnNoDevicePresent()
        {
            // Without a headset, the 3D camera view is selected and the VR toggle is locked.
            camera3dViewToggle.isOn = true;
            vrToggle.interactable = false;
        }

        public void UnityEventLoadProject()
        {
            string path = applicationSettings_.MostRecentProjectDirectory();
            if (string.IsNullOrEmpty(path))
            {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            }

            BlockKeyInput();
            string[] loadPath = StandaloneFileBrowser.OpenFilePanel("open torlanor project",
                path,
                "spatcon", false);
            StartCoroutine(UnblockKeyInput());
            // An empty array means the dialog was cancelled; the video is still reloaded below in
            // that case.
            if (loadPath.Length > 0)
            {
                // A file that no longer exists returns early, skipping both the history entry and
                // the video reload.
                if (!File.Exists(loadPath[0]))
                {
                    return;
                }

                // If the chosen project fails to load, the temp project is loaded instead, and a
                // failure there is swallowed. Either way, the chosen path is added to history.
                try
                {
                    projectSettings_.Load(loadPath[0]);
                }
                catch
                {
                    try
                    {
                        projectSettings_.Load(ApplicationSettings.GetTempProjectPath());
                    }
                    catch
                    {
                    }
                }
                
                applicationSettings_.AddProjectToHistory(loadPath[0]);
            }
            // Reloads the video so the transport picks up whatever VideoPath the settings now
            // hold.
            transportController_.LoadVideo();
        }

        public void UnityEventLoadVideo()
        {
            // Unlike the project dialogs, this one has no Documents fallback when no recent video
            // directory is recorded.
            var path = applicationSettings_.MostRecentVideoDirectory();
            BlockKeyInput();
            string[] loadPath = StandaloneFileBrowser.OpenFilePanel("open video",
                path,
                allowedVideoExtensions_, false);
            StartCoroutine(UnblockKeyInput());
            if (loadPath.Length <= 0)
            {
                return;
            }
            // Set before the load so that the Ready status from this load copies the video length
            // into the session length.
            loadingFromGui_ = true;
            projectSettings_.VideoPath = loadPath[0];
            transportController_.LoadVideo();
            applicationSettings_.AddVideoToHistory(loadPath[0]);
            
            // The screen helpers run right after the load request, using the current dropdown
            // values.
            SetEquirectangular2dVideoScreen();
            SetVr2dVideoScreen();
        }

        public void UnityEventUnloadVideo()
        {
            // VideoPath is cleared before LoadVideo so the transport has no path to load; the name
            // field and both background screens are then reset directly.
            projectSettings_.VideoPath = string.Empty;
            transportController_.LoadVideo();
            videoNameText.text = string.Empty;
            camera2d_.BackgroundVideoScreenBehaviour.SetDefaultVideoScreenEqui();
            camera2d_.BackgroundVideoScreenBehaviour.SetDefaultVideoScreenVr();
        }
    }
}
