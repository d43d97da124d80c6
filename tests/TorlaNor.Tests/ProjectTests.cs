/*
 * Runs the main scene several times against one temporary folder to check that saving, opening and
 * failed opening through the settings window behave as the player sees them. It also checks that
 * the recent-project history written at quit carries into the next start. Commands drives the UI
 * by object name: it types into fields, sets control values, sends events and sets the path the
 * next dialog uses. The OSC peers and the folder live for the test instance and are released in
 * Dispose, while each MainScene ends with its using block; the last test checks timecode parsing
 * alone.
 */
using System;
using System.IO;
using TorlaNor.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// P2 and P3: projects and their settings in the desktop window (GuiSettings), with the
    /// player's typed input and the file dialogs' answers; and the timecode parsing under them.
    /// </summary>
    public sealed class ProjectTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so each test gets its own folder, which Dispose
        /// deletes with its contents.
        /// </summary>
        private readonly string folder_ = Path.Combine(Path.GetTempPath(), "torlanor-projects-" + Guid.NewGuid().ToString("N"));
        private readonly OscPeer daw_ = new OscPeer();
        private readonly OscPeer plugin_ = new OscPeer();
        private readonly Commands commands_ = new Commands();

        public ProjectTests()
        {
            Directory.CreateDirectory(folder_);
        }

        private static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<InputField>().text;
        }

        private static float Fov()
        {
            return GameObject.Find("fovSlider").GetComponent<Slider>().value;
        }

        private static ProjectSettings.SerializableSettings ReadProject(string path)
        {
            return JsonUtility.FromJson<ProjectSettings.SerializableSettings>(File.ReadAllText(path));
        }

        /// <summary>The main scene with this project history in its settings file.</summary>
        private MainScene Scene(params string[] history)
        {
            return new MainScene(daw_, plugin_, settings =>
            {
                if (history.Length > 0)
                {
                    settings.RecentProjectsFullPath = history;
                }
            });
        }

        /// <summary>
        /// Quitting makes the scene write its settings file, so the history is read back after Quit
        /// and before the scene's Dispose deletes DataPath.
        /// </summary>
        private static string[] HistoryAtQuit(MainScene scene)
        {
            PlayerLoop.Quit();
            var file = Path.Combine(scene.DataPath, "torlanor_settings.spatcon");
            return JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(file)).RecentProjectsFullPath;
        }

        [Fact]
        public void SaveAsOpenAndTheMostRecentProjectAtTheNextStart()
        {
            var song = Path.Combine(folder_, "song");
            string[] history;
            using (var scene = Scene())
            {
                scene.Frames(2);
                commands_.Run("send fovSlider set_value 95");
                commands_.Run("path " + song);
                commands_.Run("send GuiSettings UnityEventSaveProjectAs");
                scene.Frames(2);
                // Save As appends .spatcon to the chosen path and keeps the fov set before it; the
                // project name is the file name without the extension.
                Assert.Equal(95f, ReadProject(song + ".spatcon").cameraFov);
                Assert.Equal("song", Text("projectNameText"));

                history = HistoryAtQuit(scene);
                // At quit the current project is also written to the temp project path.
                Assert.Equal(95f, ReadProject(ApplicationSettings.GetTempProjectPath()).cameraFov);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }

            var other = Path.Combine(folder_, "other.spatcon");
            File.WriteAllText(other, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { cameraFov = 70f }));
            // This start receives the history from the first quit, so song opens with fov 95 and
            // no warning.
            using (var scene = Scene(history))
            {
                scene.Frames(2);
                Assert.Equal("song", Text("projectNameText"));
                Assert.Equal(95f, Fov());
                Assert.Null(GameObject.Find("projectNotFoundWarning"));

                // A file that isn't there opens nothing.
                commands_.Run("path " + Path.Combine(folder_, "gone.spatcon"));
                commands_.Run("send GuiSettings UnityEventLoadProject");
                // The name stays song.
                Assert.Equal("song", Text("projectNameText"));

                // A broken file leaves the temp project with the defaults, and a save goes there.
                var broken = Path.Combine(folder_, "broken.spatcon");
                // Truncated JSON: loading it switches to project_temp with the default fov 80, so
                // the Save that follows writes the temp project and leaves song.spatcon at 95.
                File.WriteAllText(broken, "{ \"cameraFov\": ");
                commands_.Run("path " + broken);
                commands_.Run("send GuiSettings UnityEventLoadProject");
                commands_.Run("send GuiSettings UnityEventSaveProject");
                Assert.Equal(95f, ReadProject(song + ".spatcon").cameraFov);
                Assert.Equal("project_temp", Text("projectNameText"));
                Assert.Equal(80f, Fov());

                commands_.Run("path " + other);
                commands_.Run("send GuiSettings UnityEventLoadProject");
                // Opening other, with fov 70, makes it the most recent entry in the history
                // returned at quit.
                scene.Frames(2);
                Assert.Equal("other", Text("projectNameText"));
                Assert.Equal(70f, Fov());
                history = HistoryAtQuit(scene);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }

            // The most recent project is gone: the next start shows the warning.
            File.Delete(other);
            using (var scene = Scene(history))
            {
                scene.Frames(2);
                // The warning is active, and the scene falls back to project_temp.
                Assert.True(GameObject.Find("projectNotFoundWarning").activeInHierarchy);
                Assert.Equal("project_temp", Text("projectNameText"));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void ProjectSettingsChangeTheProjectAndSurviveASaveAndAnOpen()
        {
            var start = Path.Combine(folder_, "start.spatcon");
            // A project written by hand with only two fields set; every other field keeps its
            // serialized default.
            File.WriteAllText(start, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { highResVr = true, highResCameraFov = 50f }));
            var saved = Path.Combine(folder_, "saved.spatcon");
            // The history holds only start, repeated five times, so start is the recent project
            // that opens.
            using (var scene = Scene(start, start, start, start, start))
            {
                scene.Frames(2);
                // The start project's highResVr and its camera fov reach the scene at load.
                Assert.True(GameObject.Find("highResCameraObj").activeInHierarchy);
                Assert.Equal(50f, GameObject.Find("highResCamera").GetComponent<Camera>().fieldOfView);

                // The saved offset of 10.5 shows that 15 frames count as half a second here.
                commands_.Run("type videoOffsetInputField 00:00:10:15");
                // Text that is no timecode keeps the offset.
                commands_.Run("type videoOffsetInputField 10s");
                // Five minutes is saved as 300 seconds.
                commands_.Run("type sessionLengthInputField 00:05:00:00");
                // Dropdown index 2 is saved as Stereoscopy.TopBottom and later reaches the media
                // player as TopBottom packing.
                commands_.Run("send stereoscopyDropdown set_value 2");
                commands_.Run("send backgroundDropdown set_value 2");
                commands_.Run("send speakerSetupDropdown set_value 1");
                commands_.Run("send fovSlider set_value 95");
                // Turning off the head-rotation toggle is saved as sendHeadRotationRalvaRa false.
                commands_.Run("send sendHeadRotationRalvaRaToggle set_isOn False");
                commands_.Run("path " + saved);
                commands_.Run("send GuiSettings UnityEventSaveProjectAs");
                scene.Frames(2);
                // The changes reach the scene at once: the Studio backdrop, the 5.1 rig active, no
                // Stereo object found, and the screen camera at fov 95.
                Assert.Equal("Studio", GameObject.Find("backgroundRenderer").GetComponent<Renderer>().sharedMaterial.name);
                Assert.True(GameObject.Find("5.1").activeSelf);
                Assert.Null(GameObject.Find("Stereo"));
                Assert.Equal(95f, GameObject.Find("screenCamera").GetComponent<Camera>().fieldOfView);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }

            var project = ReadProject(saved);
            Assert.Equal(10.5f, project.timecodeOffset, 3);
            Assert.Equal(300f, project.sessionLength, 3);
            Assert.Equal(Stereoscopy.TopBottom, project.videoStereoMode);
            Assert.Equal(2, project.background);
            Assert.Equal(1, project.speakerSetup);
            Assert.Equal(95f, project.cameraFov);
            Assert.False(project.sendHeadRotationRalvaRa);
            // highResVr was never touched in the window and still comes through from start.
            Assert.True(project.highResVr);

            // A fresh start with no history, so everything restored below comes from opening
            // saved.
            using (var scene = Scene())
            {
                scene.Frames(2);
                commands_.Run("path " + saved);
                commands_.Run("send GuiSettings UnityEventLoadProject");
                scene.Frames(2);
                // The offset is formatted back from 10.5 seconds to the same text that was typed.
                Assert.Equal("00:00:10:15", Text("videoOffsetInputField"));
                Assert.Equal("00:05:00:00", Text("sessionLengthInputField"));
                Assert.Equal(2, GameObject.Find("stereoscopyDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(2, GameObject.Find("backgroundDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(1, GameObject.Find("speakerSetupDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(95f, Fov());
                Assert.False(GameObject.Find("sendHeadRotationRalvaRaToggle").GetComponent<Toggle>().isOn);
                // The opened project's backdrop, speaker setup and stereoscopy reach the scene.
                Assert.Equal("Studio", GameObject.Find("backgroundRenderer").GetComponent<Renderer>().sharedMaterial.name);
                Assert.True(GameObject.Find("5.1").activeSelf);
                Assert.Null(GameObject.Find("Stereo"));
                Assert.Equal(RenderHeads.Media.AVProVideo.StereoPacking.TopBottom, GameObject.Find("mediaPlayer").GetComponent<RenderHeads.Media.AVProVideo.MediaPlayer>().m_StereoPacking);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void TimecodesParseFromTheRightAndRejectWhatIsNoTimecode()
        {
            float seconds;
            // Fields count from the right: at 30 frames per second 01:02:03:15 is 3600 + 120 + 3 +
            // 15/30 = 3723.5.
            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("01:02:03:15", 30f, out seconds));
            Assert.Equal(3723.5f, seconds, 3);
            // Three fields are minutes, seconds and frames: 120 + 3 + 0.5.
            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("02:03:15", 30f, out seconds));
            Assert.Equal(123.5f, seconds, 3);
            // Two fields are seconds and frames: 3 + 12/25 = 3.48, and at 24 frames per second 3 +
            // 12/24 = 3.5.
            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("03:12", 25f, out seconds));
            Assert.Equal(3.48f, seconds, 3);
            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("03:12", 24f, out seconds));
            Assert.Equal(3.5f, seconds, 3);
            // Formatting turns the first case back into its text.
            Assert.Equal("01:02:03:15", TimecodeFormatter.FormatToHH_MM_SS_FRAMES(3723.5f, 30f));

            // A single field, a non-digit and five fields are each rejected.
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("15", 30f, out seconds));
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("00:0x:00:00", 30f, out seconds));
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("00:00:00:00:00", 30f, out seconds));
        }

        public void Dispose()
        {
            // Resets the player loop, closes both peers and removes the folder with every project
            // saved in it.
            PlayerLoop.Reset();
            daw_.Dispose();
            plugin_.Dispose();
            Directory.Delete(folder_, true);
        }
    }
}
