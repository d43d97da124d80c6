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
    /// player's typed input and the file dialogs' answers.
    /// </summary>
    public sealed class ProjectTests : IDisposable
    {
        private readonly string folder_ = Path.Combine(Path.GetTempPath(), "torlanor-projects-" + Guid.NewGuid().ToString("N"));
        private readonly Commands commands_ = new Commands();

        public ProjectTests()
        {
            Directory.CreateDirectory(folder_);
        }

        private static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<InputField>().text;
        }

        private static string SettingsFile(MainScene scene)
        {
            return Path.Combine(scene.DataPath, "torlanor_settings.spatcon");
        }

        private static ProjectSettings.SerializableSettings ReadProject(string path)
        {
            return JsonUtility.FromJson<ProjectSettings.SerializableSettings>(File.ReadAllText(path));
        }

        [Fact]
        public void SaveAsOpenAndTheMostRecentProjectAtTheNextStart()
        {
            var song = Path.Combine(folder_, "song");
            string settings;
            using (var scene = new MainScene())
            {
                scene.Frames(2);
                commands_.Run("send GuiSettings UnityEventSetFov 95");
                commands_.Run("path " + song);
                commands_.Run("send GuiSettings UnityEventSaveProjectAs");
                scene.Frames(2);
                Assert.Equal(95f, ReadProject(song + ".spatcon").cameraFov);
                Assert.Equal("song", Text("projectNameText"));

                PlayerLoop.Quit();
                Assert.Equal(95f, ReadProject(ApplicationSettings.GetTempProjectPath()).cameraFov);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
                settings = File.ReadAllText(SettingsFile(scene));
            }

            var other = Path.Combine(folder_, "other.spatcon");
            File.WriteAllText(other, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { cameraFov = 70f }));
            using (var scene = new MainScene(dataPath => File.WriteAllText(Path.Combine(dataPath, "torlanor_settings.spatcon"), settings)))
            {
                scene.Frames(2);
                Assert.Equal("song", Text("projectNameText"));
                Assert.Equal(95f, GameObject.Find("fovSlider").GetComponent<Slider>().value);
                Assert.Null(GameObject.Find("projectNotFoundWarning"));

                commands_.Run("path " + other);
                commands_.Run("send GuiSettings UnityEventLoadProject");
                scene.Frames(2);
                Assert.Equal("other", Text("projectNameText"));
                Assert.Equal(70f, GameObject.Find("fovSlider").GetComponent<Slider>().value);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());

                PlayerLoop.Quit();
                settings = File.ReadAllText(SettingsFile(scene));
            }

            // The most recent project is gone: the next start shows the warning.
            File.Delete(other);
            using (var scene = new MainScene(dataPath => File.WriteAllText(Path.Combine(dataPath, "torlanor_settings.spatcon"), settings)))
            {
                scene.Frames(2);
                Assert.True(GameObject.Find("projectNotFoundWarning").activeInHierarchy);
                Assert.Equal("project_temp", Text("projectNameText"));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void ProjectSettingsChangeTheProjectAndSurviveASaveAndAnOpen()
        {
            var start = Path.Combine(folder_, "start.spatcon");
            File.WriteAllText(start, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { highResVr = true, highResCameraFov = 50f }));
            var saved = Path.Combine(folder_, "saved.spatcon");
            using (var scene = new MainScene(dataPath =>
            {
                var settings = new ApplicationSettings.SerializableSettings();
                settings.RecentProjectsFullPath[4] = start;
                File.WriteAllText(Path.Combine(dataPath, "torlanor_settings.spatcon"), JsonUtility.ToJson(settings));
            }))
            {
                scene.Frames(2);
                Assert.True(GameObject.Find("highResCameraObj").activeInHierarchy);
                Assert.Equal(50f, GameObject.Find("highResCamera").GetComponent<Camera>().fieldOfView);

                commands_.Run("send GuiSettings UnityEventSetVideoOffset 00:00:10:15");
                commands_.Run("send GuiSettings UnityEventSetSessionLength 00:05:00:00");
                commands_.Run("send GuiSettings UnityEventSetVideoStereoscopy 2");
                commands_.Run("send GuiSettings UnityEventSetBackground 2");
                commands_.Run("send GuiSettings UnityEventSetSpeakerSetup 1");
                commands_.Run("send GuiSettings UnityEventSetFov 95");
                commands_.Run("send GuiSettings UnityEventSetSendingHeadRotationToRalvaRa False");
                commands_.Run("path " + saved);
                commands_.Run("send GuiSettings UnityEventSaveProjectAs");
                scene.Frames(2);
                Assert.Equal("Studio", GameObject.Find("backgroundRenderer").GetComponent<Renderer>().sharedMaterial.name);
                Assert.True(GameObject.Find("5.1").activeSelf);
                Assert.Null(GameObject.Find("Stereo"));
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
            Assert.True(project.highResVr);

            using (var scene = new MainScene())
            {
                scene.Frames(2);
                commands_.Run("path " + saved);
                commands_.Run("send GuiSettings UnityEventLoadProject");
                scene.Frames(2);
                Assert.Equal("00:00:10:15", Text("videoOffsetInputField"));
                Assert.Equal("00:05:00:00", Text("sessionLengthInputField"));
                Assert.Equal(2, GameObject.Find("stereoscopyDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(2, GameObject.Find("backgroundDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(1, GameObject.Find("speakerSetupDropdown").GetComponent<Dropdown>().value);
                Assert.Equal(95f, GameObject.Find("fovSlider").GetComponent<Slider>().value);
                Assert.False(GameObject.Find("sendHeadRotationRalvaRaToggle").GetComponent<Toggle>().isOn);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            Directory.Delete(folder_, true);
        }
    }
}
