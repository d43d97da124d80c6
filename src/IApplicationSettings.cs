using System;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// User settings kept across sessions: connection ports, recent paths, view options and the
    /// saved calibration.
    /// </summary>
    public interface IApplicationSettings
    {
        /// <summary>
        /// Raised by UpdateSettings, not by the setters.
        /// </summary>
        event Action<IApplicationSettings> ApplicationSettingsChanged;

        void WriteToFile();

        string MostRecentProjectDirectory();
        string MostRecentVideoDirectory();
        void AddProjectToHistory(string fullPath);
        void AddVideoToHistory(string fullPath);

        /// <summary>
        /// Ports are edited as strings; the Get methods return them as integers.
        /// </summary>
        string DawIp { get; set; }
        string HeadRotationPort { get; set; }
        string DawPort { get; set; }
        string SpatConPort { get; set; }
        int GetDawPort();
        int GetSpatConPort();

        bool Minimap { get; set; }

        Vector3 CalibratedPosition { get; set; }
        Quaternion CalibratedRotation { get; set; }
    }
}
