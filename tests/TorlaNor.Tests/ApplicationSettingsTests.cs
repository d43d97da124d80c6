/*
 * Each test gets a data folder of its own, and the settings are checked in two ways: through the
 * running main scene, where input fields are typed into and keep-alives are watched on UDP peers,
 * and directly, by building ApplicationSettings over that folder. The JSON the settings leave on
 * disk is read back to check what was stored. LoadSettings must point
 * Application.persistentDataPath at the folder before the settings object is built. Dispose
 * deletes the folder and everything written to it.
 */
using System;
using System.IO;
using System.Linq;
using TorlaNor.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// P1: the application settings in the desktop window (GuiSettings), with the player's typed
    /// input; and the rules of the settings file under them.
    /// </summary>
    public sealed class ApplicationSettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each fact gets a fresh folder; the "N"
        /// format gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string dataPath_ = Path.Combine(Path.GetTempPath(), "torlanor-settings-" + Guid.NewGuid().ToString("N"));

        public ApplicationSettingsTests()
        {
            Directory.CreateDirectory(dataPath_);
        }

        private string SettingsFile
        {
            get { return Path.Combine(dataPath_, "torlanor_settings.spatcon"); }
        }

        /// <summary>The settings as Main builds and loads them, from a data folder of the test's.</summary>
        private ApplicationSettings LoadSettings()
        {
            // This is set before the settings object exists, so whatever the settings read from
            // persistentDataPath points into this test's folder.
            Application.persistentDataPath = dataPath_;
            var settings = new ApplicationSettings(new FileManager(new JsonSerializer()));
            settings.Load();
            return settings;
        }

        /// <summary>
        /// Parses the file on disk rather than asking the settings object, so the assertions check
        /// what Load or WriteToFile actually wrote.
        /// </summary>
        private ApplicationSettings.SerializableSettings Saved()
        {
            return JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(SettingsFile));
        }

        private static string Field(string name)
        {
            return GameObject.Find(name).GetComponent<InputField>().text;
        }

        /// <summary>Whether the keep-alive reaches the peer within the next 1.7 s of frames.</summary>
        private static bool KeepAliveArrives(MainScene scene, OscPeer peer)
        {
            // The first drain discards anything queued earlier, so only a keep-alive sent during
            // these 100 frames counts.
            peer.Drain();
            scene.Frames(100);
            return peer.Drain().Any(m => m.Item1 == "/spatcon/connected");
        }

        [Fact]
        public void NewPortsAndIpReconnectTheLinksAndSaveWritesThem()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var newDaw = new OscPeer())
            using (var newPlugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var commands = new Commands();
                // One frame lets the scene fill the fields before their text is compared with the
                // peers' ports.
                scene.Frames(1);
                Assert.Equal(daw.Port.ToString(), Field("dawPortInputField"));
                Assert.Equal(plugin.Port.ToString(), Field("headRotationPortInputField"));
                Assert.Equal(scene.ReceivePort.ToString(), Field("spatConPortInputField"));
                Assert.Equal("127.0.0.1", Field("dawIpInputField"));

                commands.Run("type dawPortInputField " + newDaw.Port);
                commands.Run("type headRotationPortInputField " + newPlugin.Port);
                Assert.True(KeepAliveArrives(scene, newDaw));
                Assert.True(KeepAliveArrives(scene, newPlugin));
                // The `||` short-circuits, so the old plugin peer is checked only when the old DAW
                // peer saw nothing; each check runs its own 100 frames.
                Assert.False(KeepAliveArrives(scene, daw) || KeepAliveArrives(scene, plugin));

                // A /play with 0 sent to the newly typed receive port must clear playState, which
                // proves the scene now listens on that port.
                var receivePort = OscPeer.FreePort();
                commands.Run("type spatConPortInputField " + receivePort);
                var playState = GameObject.Find("playState").GetComponent<Image>();
                newDaw.Send(receivePort, "/play", 0f);
                Assert.True(OscPeer.RunUntil(() => !playState.enabled));
                // Comparing with "" inside Assert.True puts the logged errors into the failure
                // message.
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());

                // With no host the links print that they can't send; they send again once it is back.
                commands.Run("type dawIpInputField");
                Assert.False(KeepAliveArrives(scene, newDaw));
                Assert.Contains("cannot send", scene.Errors.ToString());
                commands.Run("type dawIpInputField 127.0.0.1");
                Assert.True(KeepAliveArrives(scene, newDaw));
                Assert.True(KeepAliveArrives(scene, newPlugin));

                // Text that is no port leaves the port as it was.
                commands.Run("type dawPortInputField 80a");
                // The keep-alive still reaching newDaw shows the link kept the port it had before.
                Assert.True(KeepAliveArrives(scene, newDaw));

                commands.Run("send GuiSettings UnityEventSaveSettings");
                // The scene keeps its own data folder, so this reads scene.DataPath rather than
                // the test's folder.
                var saved = JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(Path.Combine(scene.DataPath, "torlanor_settings.spatcon")));
                // oscDawSendPort holds the DAW port, oscSendPort the head-rotation (plugin) port
                // and oscDawReceivePort the port the scene listens on.
                Assert.Equal(newDaw.Port, saved.oscDawSendPort);
                Assert.Equal(newPlugin.Port, saved.oscSendPort);
                Assert.Equal(receivePort, saved.oscDawReceivePort);
                Assert.Equal("127.0.0.1", saved.oscSendIp);
            }
        }

        [Fact]
        public void AMissingOrCorruptSettingsFileGivesTheDefaultsAndIsWrittenAnew()
        {
            var settings = LoadSettings();
            Assert.Equal("7001", settings.HeadRotationPort);
            Assert.Equal(8000, settings.GetDawPort());
            Assert.Equal(9000, settings.GetSpatConPort());
            Assert.Equal("127.0.0.1", settings.DawIp);
            Assert.Equal(ApplicationSettings.GetTempProjectPath(), settings.MostRecentProject());
            // The file exists right after the first Load, so a missing file is written with the
            // defaults.
            Assert.Equal(8000, Saved().oscDawSendPort);

            // The two contents are a truncated JSON object and an empty file; the 8100 in the
            // first must not be taken, and each time the file is rewritten with 8000.
            foreach (var corrupt in new[] { "{ \"oscDawSendPort\": 8100, ", "" })
            {
                File.WriteAllText(SettingsFile, corrupt);
                settings = LoadSettings();
                Assert.Equal(8000, settings.GetDawPort());
                Assert.Equal(8000, Saved().oscDawSendPort);
            }
        }

        [Fact]
        public void HistoryKeepsTheFiveNewestAndAProjectThatIsGoneLeavesTheTempProjectNewest()
        {
            var settings = LoadSettings();
            // Six projects are added, one more than the history holds, so p1 drops out and p2
            // becomes the least recent.
            for (int i = 1; i <= 6; ++i)
            {
                settings.AddProjectToHistory(Path.Combine(dataPath_, "p" + i, "song.spatcon"));
            }
            Assert.Equal(Path.Combine(dataPath_, "p6", "song.spatcon"), settings.MostRecentProject());
            Assert.Equal(Path.Combine(dataPath_, "p6"), settings.MostRecentProjectDirectory());
            Assert.Equal(Path.Combine(dataPath_, "p2"), settings.LeastRecentProjectDirectory());
            settings.WriteToFile();
            // The saved list runs oldest to newest: p2 first, p6 last.
            Assert.Equal(new[] { "p2", "p3", "p4", "p5", "p6" }, Saved().RecentProjectsFullPath.Select(p => Path.GetFileName(Path.GetDirectoryName(p))));

            // The newest project, p6/song.spatcon, was never created on disk, so loading it raises
            // ProjectNotFound once and both the project and the history fall back to the temp
            // project path.
            var project = new ProjectSettings(new FileManager(new JsonSerializer()), settings);
            var notFound = 0;
            project.ProjectNotFound += () => ++notFound;
            project.Load(settings.MostRecentProject());
            Assert.Equal(1, notFound);
            Assert.Equal(ApplicationSettings.GetTempProjectPath(), project.ProjectPath);
            Assert.Equal(ApplicationSettings.GetTempProjectPath(), settings.MostRecentProject());
        }

        public void Dispose()
        {
            Directory.Delete(dataPath_, true);
        }
    }
}
