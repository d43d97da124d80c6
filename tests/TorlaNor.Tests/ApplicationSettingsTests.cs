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
    public class ApplicationSettingsTests
    {
        private static string Field(string name)
        {
            return GameObject.Find(name).GetComponent<InputField>().text;
        }

        /// <summary>Whether the keep-alive reaches the peer within the next 1.7 s of frames.</summary>
        private static bool KeepAliveArrives(MainScene scene, OscPeer peer)
        {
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
                scene.Frames(1);
                Assert.Equal(daw.Port.ToString(), Field("dawPortInputField"));
                Assert.Equal(plugin.Port.ToString(), Field("headRotationPortInputField"));
                Assert.Equal(scene.ReceivePort.ToString(), Field("spatConPortInputField"));
                Assert.Equal("127.0.0.1", Field("dawIpInputField"));

                commands.Run("send GuiSettings UnityEventSetDawPort " + newDaw.Port);
                commands.Run("send GuiSettings UnityEventSetHeadRotationPort " + newPlugin.Port);
                Assert.True(KeepAliveArrives(scene, newDaw));
                Assert.True(KeepAliveArrives(scene, newPlugin));
                Assert.False(KeepAliveArrives(scene, daw) || KeepAliveArrives(scene, plugin));

                var receivePort = OscPeer.FreePort();
                commands.Run("send GuiSettings UnityEventSetSpatConPort " + receivePort);
                var playState = GameObject.Find("playState").GetComponent<Image>();
                newDaw.Send(receivePort, "/play", 0f);
                Assert.True(OscPeer.RunUntil(() => !playState.enabled));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());

                // With no host the links print that they can't send; they send again once it is back.
                PlayerLoop.Call(GameObject.Find("GuiSettings").GetComponent<GuiApplicationSettingsBehaviour>(), "UnityEventDawIp", "");
                Assert.False(KeepAliveArrives(scene, newDaw));
                Assert.Contains("cannot send", scene.Errors.ToString());
                commands.Run("send GuiSettings UnityEventDawIp 127.0.0.1");
                Assert.True(KeepAliveArrives(scene, newDaw));
                Assert.True(KeepAliveArrives(scene, newPlugin));

                // Text that is no port leaves the port as it was.
                commands.Run("send GuiSettings UnityEventSetDawPort 80a");
                Assert.True(KeepAliveArrives(scene, newDaw));

                commands.Run("send GuiSettings UnityEventSaveSettings");
                var saved = JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(Path.Combine(scene.DataPath, "torlanor_settings.spatcon")));
                Assert.Equal(newDaw.Port, saved.oscDawSendPort);
                Assert.Equal(newPlugin.Port, saved.oscSendPort);
                Assert.Equal(receivePort, saved.oscDawReceivePort);
                Assert.Equal("127.0.0.1", saved.oscSendIp);
            }
        }
    }
}
