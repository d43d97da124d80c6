/*
 * Holds user settings in a serializable object that the injected file manager reads from and
 * writes to a file in Unity's persistent data folder. Properties and getters only read and write
 * that object in memory. WriteToFile persists it and UpdateSettings notifies subscribers, so
 * callers change values first and call these afterwards. Recent projects and videos are kept as
 * fixed-length five-slot histories, oldest first.
 */
namespace TorlaNor
{
    using System;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    public class ApplicationSettings : IApplicationSettings, Core.INetworkSettings
    {
        private const int MAX_HISTORY = 5;
        private const string TORLANOR_SETTINGS_SPATCON = "torlanor_settings.spatcon";
        private const string TEMP_PROJECT = "project_temp.spatcon";

        [Serializable]
        public class SerializableSettings
        {
            public string fileVersion = "1.6";

            public bool metering = true;
            public bool minimap = false;

            public string[] RecentProjectsFullPath;
            public string[] RecentVideosFullPath;

            public string oscSendIp = "127.0.0.1";
            public int oscSendPort = 7001;
            public int oscDawSendPort = 8000;
            public int oscDawReceivePort = 9000;

            public Vector3 CalibratedPosition = new Vector3(0, -1.85f, 0);
            public Quaternion CalibratedRotation = Quaternion.identity;

            /// <summary>
            /// Every history slot starts as the temp project path, so First and Last find a filled
            /// slot on fresh settings. The video history is seeded with that same project-file
            /// path.
            /// </summary>
            public SerializableSettings()
            {
                RecentProjectsFullPath = new string[MAX_HISTORY];
                RecentVideosFullPath = new string[MAX_HISTORY];

                for (int i = 0; i < MAX_HISTORY; ++i)
                {
                    RecentProjectsFullPath[i] = RecentVideosFullPath[i] =
                        Path.Combine(Application.persistentDataPath, TEMP_PROJECT);
                }
            }
        }

        /// <summary>
        /// The empty default handler means Invoke in UpdateSettings has a target even when nobody
        /// has subscribed.
        /// </summary>
        public event Action<IApplicationSettings> ApplicationSettingsChanged = settings => { };

        readonly IFileManager fileManager_;
        SerializableSettings settings_;

        public ApplicationSettings(IFileManager fileManager)
        {
            settings_ = new SerializableSettings();
            fileManager_ = fileManager;
        }

        public void Load()
        {
            // Any failure to load, e.g. a missing or unreadable file, replaces the settings with
            // defaults and writes them out, so the next Load finds a file.
            try
            {
                settings_ = fileManager_.Load<SerializableSettings>(Path.Combine(Application.persistentDataPath,
                                                                            TORLANOR_SETTINGS_SPATCON));
            }
            catch (Exception)
            {
                settings_ = new SerializableSettings();
                WriteToFile();
            }
        }

        public void WriteToFile()
        {
            fileManager_.Save(Path.Combine(Application.persistentDataPath, TORLANOR_SETTINGS_SPATCON), settings_);
        }

        public string MostRecentProject()
        {
            // Index MAX_HISTORY - 1 holds the newest entry and index 0 the oldest.
            return settings_.RecentProjectsFullPath.Last();
        }
        public string LeastRecentProjectDirectory()
        {
            return Path.GetDirectoryName(settings_.RecentProjectsFullPath.First());
        }
        public string LeastRecentVideoDirectory()
        {
            return Path.GetDirectoryName(settings_.RecentVideosFullPath.First());
        }
        public string MostRecentProjectDirectory()
        {
            return Path.GetDirectoryName(settings_.RecentProjectsFullPath.Last());
        }

        public string MostRecentVideoDirectory()
        {
            // An empty newest entry yields an empty string instead of being passed to
            // Path.GetDirectoryName.
            if(settings_.RecentVideosFullPath.Last().Equals(string.Empty))
                return string.Empty;

            return Path.GetDirectoryName(settings_.RecentVideosFullPath.Last());
        }

        public void AddProjectToHistory(string fullPath)
        {
            // Shifts each entry one slot toward the oldest end, dropping slot 0, and puts the new
            // path in the last slot, e.g. [a,b,c,d,e] plus f gives [b,c,d,e,f]. The same path
            // added twice occupies two slots.
            for (int i = 0; i < MAX_HISTORY - 1; ++i)
            {
                settings_.RecentProjectsFullPath[i] = settings_.RecentProjectsFullPath[i + 1];
            }
            settings_.RecentProjectsFullPath[MAX_HISTORY - 1] = fullPath;
        }

        public void AddVideoToHistory(string fullPath)
        {
            // Same shift as the project history, applied to videos.
            for (int i = 0; i < MAX_HISTORY - 1; ++i)
            {
                settings_.RecentVideosFullPath[i] = settings_.RecentVideosFullPath[i + 1];
            }
            settings_.RecentVideosFullPath[MAX_HISTORY - 1] = fullPath;
        }

        /// <summary>
        /// DawIp reads and writes the oscSendIp field, so both names refer to the same address.
        /// </summary>
        public string DawIp
        {
            get { return settings_.oscSendIp; }
            set { settings_.oscSendIp = value; }
        }

        public bool Minimap
        {
            get { return settings_.minimap; }
            set { settings_.minimap = value; }
        }

        public bool Metering
        {
            get { return settings_.metering; }
            set { settings_.metering = value; }
        }

        /// <summary>
        /// Ports are exposed as strings for text input. Text that int.TryParse rejects, e.g. "abc",
        /// leaves the stored port unchanged, while "7001" stores 7001. HeadRotationPort maps to
        /// oscSendPort.
        /// </summary>
        public string HeadRotationPort
        {
            get { return settings_.oscSendPort.ToString(); }
            set
            {
                int tempValue;
                if (int.TryParse(value, out tempValue))
                    settings_.oscSendPort = tempValue;
            }
        }

        /// <summary>
        /// Same parsing rule. DawPort maps to oscDawSendPort and SpatConPort to oscDawReceivePort.
        /// </summary>
        public string DawPort
        {
            get { return settings_.oscDawSendPort.ToString(); }
            set
            {
                int tempValue;
                if (int.TryParse(value, out tempValue))
                    settings_.oscDawSendPort = tempValue;
            }
        }

        public string SpatConPort
        {
            get { return settings_.oscDawReceivePort.ToString(); }
            set
            {
                int tempValue;
                if (int.TryParse(value, out tempValue))
                    settings_.oscDawReceivePort = tempValue;
            }
        }

        public Vector3 CalibratedPosition
        {
            get { return settings_.CalibratedPosition; }
            set { settings_.CalibratedPosition = value; }
        }

        public Quaternion CalibratedRotation
        {
            get { return settings_.CalibratedRotation; }
            set { settings_.CalibratedRotation = value; }
        }

        /// <summary>
        /// Integer forms of the ports, read straight from the stored fields.
        /// </summary>
        public int GetHeadRotationPort()
        {
            return settings_.oscSendPort;
        }

        public Vector3 GetCalibratedPosition()
        {
            return settings_.CalibratedPosition;
        }

        public Quaternion GetCalibratedRotation()
        {
            return settings_.CalibratedRotation;
        }

        public int GetDawPort()
        {
            return settings_.oscDawSendPort;
        }

        public int GetSpatConPort()
        {
            return settings_.oscDawReceivePort;
        }

        /// <summary>
        /// Same path the settings constructor seeds into both histories.
        /// </summary>
        public static string GetTempProjectPath()
        {
            return Path.Combine(Application.persistentDataPath, TEMP_PROJECT);
        }

        public void UpdateSettings()
        {
            // Raises ApplicationSettingsChanged with this instance; the property setters do not
            // raise it themselves.
            ApplicationSettingsChanged.Invoke(this);
        }
    }
}
