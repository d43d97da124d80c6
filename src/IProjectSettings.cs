/*
 * Holds a project's video, background, speaker, camera and timing settings on top of the head
 * rotation settings, loaded from and written to a path. ProjectSettingsChanged passes the settings
 * object itself, and ProjectNotFound is raised with no arguments. VideoFilename and ProjectPath
 * are read-only, so of the paths only VideoPath can be set.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IProjectSettings : IHeadRotationSettings
    {
		Stereoscopy VideoStereoMode { get; set;}
        int Background { get; set; }
        int SpeakerSetup { get; set; }
        void Load(string path);
        void WriteToFile(string path);

        string VideoPath { get; set; }
        string VideoFilename { get; }

        float CameraFov { get; set; }
        float HighResCameraFov { get; set; }

        float TimecodeOffset { get; set; }
        float SessionLength { get; set; }
        bool ShowHighResVr { get; set; }
        bool ShowVrHelpOverlay { get; set; }
        string ProjectPath { get; }
        string GetProjectName();
        event Action<IProjectSettings> ProjectSettingsChanged;
        event Action ProjectNotFound;
    }
}
