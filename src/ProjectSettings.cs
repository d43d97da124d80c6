/*
 * Keeps a project's settings in one serializable object, loaded from and saved to a file through
 * the file manager, and exposes each field as a property. ProjectSettingsChanged is raised after
 * every load and when the timecode offset or session length change, while the other setters change
 * values silently. ListenerMatrix and ProjectPath sit outside the serialized object, so they are
 * never written to the file.
 */
using System;
using TorlaNor.Core;
using System.IO;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Stores the settings, which should be applied to the render pipeline in the editor.
    /// </summary>
    public class ProjectSettings : IProjectSettings, IHeadRotationSettings
    { 
        /// <summary>
        /// Empty default handlers let these events be raised without null checks.
        /// </summary>
        public event Action<IProjectSettings> ProjectSettingsChanged = (settings) => { };

        public event Action ProjectNotFound = () => { };

        /// <summary>
        /// These field defaults are what a new instance holds and what Load falls back to when
        /// loading throws.
        /// </summary>
        [Serializable]
        public class SerializableSettings
        {
            public string fileVersion = string.Empty;
            public bool sendHeadRotationRalvaRa = true;
            public bool sendHeadRotationAmbixRotator = false;
            public float cameraFov = 80.0f;
            public bool showVrHelpOverlay = false; 
            public string videoPath = string.Empty;
            public float timecodeOffset = 0.0f;
            public float sessionLength = 600;
            public Stereoscopy videoStereoMode = Stereoscopy.None;
            public int background = 0;
            public int speakerSetup = 0;
            public bool highResVr = false;
            public float highResCameraFov = 80.0f;
        }

        private SerializableSettings settings_;
        /// <summary>
        /// Stamped into the data on every save, overwriting whatever version was loaded.
        /// </summary>
        private const string fileVersion_ = "1.5";

        private readonly IFileManager fileManager_;
        private readonly IApplicationSettings applicationSettings_;

        private Matrix4x4 listenerMatrix_ = Matrix4x4.identity;

        public ProjectSettings(
            IFileManager fileManager,
            IApplicationSettings applicationSettings)
        {
            fileManager_ = fileManager;
            applicationSettings_ = applicationSettings;
            settings_ = new SerializableSettings();
        }

        /// <summary>
        /// Sets the path before loading. On failure it falls back to defaults and a temp project
        /// path, records that path in history and raises the changed event and ProjectNotFound.
        /// </summary>
        public void Load(string path)
        {
            // Set before the load is attempted, so listeners notified on success see the new path;
            // on failure it is replaced by the temp project path.
            ProjectPath = path;

            try
            {
                // Any exception from the file manager, of any type, sends control to the fallback
                // branch.
                settings_ = fileManager_.Load<SerializableSettings>(path);
                NotifyUpdate();
            }
            catch (System.Exception)
            {
                settings_ = new SerializableSettings();
                ProjectPath = ApplicationSettings.GetTempProjectPath();
                applicationSettings_.AddProjectToHistory(ProjectPath);
                // Listeners receive the changed event with defaults already in place before
                // ProjectNotFound is raised.
                NotifyUpdate();
                ProjectNotFound();
            }
        }

        public void WriteToFile(string path)
        {
            ProjectPath = path;
            settings_.fileVersion = fileVersion_;
            fileManager_.Save(path, settings_);
        }

        public bool SendHeadRotationRalvaRa
        {
            get => settings_.sendHeadRotationRalvaRa;
            set => settings_.sendHeadRotationRalvaRa = value;
        }

        public bool ShowHighResVr
        {
            get => settings_.highResVr;
            set => settings_.highResVr = value;
        }

        public float HighResCameraFov
        {
            get => settings_.highResCameraFov;
            set => settings_.highResCameraFov = value;
        }

        public float CameraFov
        {
            get => settings_.cameraFov;
            set => settings_.cameraFov = value;
        }

        public string CameraFovString
        {
            get => settings_.cameraFov.ToString();

            set
            {
                // Text that does not parse as a float leaves the current FOV unchanged; parsing
                // follows the current culture, so a decimal comma or point may be read differently
                // by locale.
                if (float.TryParse(value, out float fov))
                {
                    settings_.cameraFov = fov;
                }
            }
        }

        public bool ShowVrHelpOverlay
        {
            get => settings_.showVrHelpOverlay;
            set => settings_.showVrHelpOverlay = value;
        }

        /// <summary>
        /// Strips directory and extension, and an empty path gives an empty string.
        /// </summary>
        public string VideoFilename => Path.GetFileNameWithoutExtension(VideoPath);

        public string VideoPath
        {
            get => settings_.videoPath;
            set => settings_.videoPath = value;
        }

        public Stereoscopy VideoStereoMode
        {
            get => settings_.videoStereoMode;
            set => settings_.videoStereoMode = value;
        }

        public int Background
        {
            get => settings_.background;
            set => settings_.background = value;
        }

        public int SpeakerSetup
        {
            get => settings_.speakerSetup;
            set => settings_.speakerSetup = value;
        }

        public float TimecodeOffset
        {
            get => settings_.timecodeOffset;
            set {
                // Unlike most setters here, this one and SessionLength notify listeners on every
                // assignment.
                settings_.timecodeOffset = value;
                NotifyUpdate();
            }
        }

        public float SessionLength 
        {
            get => settings_.sessionLength;
            set {
                settings_.sessionLength = value;
                NotifyUpdate();
            }
        }

        public string GetProjectName()
        {
            // Same stripping as VideoFilename, e.g. a project path ending in "Demo.json" gives
            // "Demo".
            return Path.GetFileNameWithoutExtension(ProjectPath);
        }

        public Matrix4x4 ListenerMatrix
        {
            get => listenerMatrix_;
            set => listenerMatrix_ = value;
        }

        public string ProjectPath { get; private set; }

        /// <summary>
        /// Callers that change the silent properties can call this to notify listeners.
        /// </summary>
        public void NotifyUpdate()
        {
            ProjectSettingsChanged(this);
        }
    }
}
