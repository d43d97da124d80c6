using System;
using System.IO;
using TorlaNor.Player;
using UnityEngine;
using UnityEngine.XR;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The main scene behind the licence, loaded through the player's own scene code, with a
    /// temporary persistentDataPath; the errors the loop prints are caught.
    /// </summary>
    public sealed class MainScene : IDisposable
    {
        private readonly TextWriter oldError_ = Console.Error;

        public MainScene(Action<string> prepare = null)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "torlanor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Application.persistentDataPath = DataPath;
            FreshProcess();
            prepare?.Invoke(DataPath);
            Console.SetError(Errors);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.MAIN);
        }

        /// <summary>
        /// The main scene with its settings file pointing the DAW and spatializer links at the
        /// test's sockets on 127.0.0.1, and the DAW's messages at a free port of this machine.
        /// </summary>
        public MainScene(OscPeer daw, OscPeer plugin, Action<ApplicationSettings.SerializableSettings> adjust = null)
            : this(dataPath =>
            {
                var settings = new ApplicationSettings.SerializableSettings();
                settings.oscSendIp = "127.0.0.1";
                settings.oscSendPort = plugin.Port;
                settings.oscDawSendPort = daw.Port;
                settings.oscDawReceivePort = OscPeer.FreePort();
                adjust?.Invoke(settings);
                File.WriteAllText(Path.Combine(dataPath, "torlanor_settings.spatcon"), JsonUtility.ToJson(settings));
            })
        {
            var settingsFile = Path.Combine(DataPath, "torlanor_settings.spatcon");
            ReceivePort = JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(settingsFile)).oscDawReceivePort;
        }

        public string DataPath { get; }

        /// <summary>What a new process starts with: its statics as at launch.</summary>
        private static void FreshProcess()
        {
            UnityInputWrapper.BlockInput = false;
            SFB.StandaloneFileBrowser.NextPath = null;
        }

        /// <summary>The port where the scene hears the DAW.</summary>
        public int ReceivePort { get; private set; }

        public StringWriter Errors { get; } = new StringWriter();

        public GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>
        /// A trigger callback between the hand's collider and another, delivered as the physics
        /// engine delivers it: to every behaviour on both sides, each with the other's collider.
        /// </summary>
        public static void Trigger(string callback, Collider hand, Collider other)
        {
            foreach (var behaviour in hand.gameObject.GetComponents<MonoBehaviour>())
            {
                PlayerLoop.Call(behaviour, callback, other);
            }
            foreach (var behaviour in other.gameObject.GetComponents<MonoBehaviour>())
            {
                PlayerLoop.Call(behaviour, callback, hand);
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                PlayerLoop.Frame(1f / 60f);
            }
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            // The devices as the next test finds them: nothing present, pressed or hit.
            XRDevice.isPresent = false;
            XRSettings.loadedDeviceName = string.Empty;
            Input.Clear();
            Physics.RaycastHandler = null;
            Physics.Overlapping.Clear();
            OVRInput.ResetState();
            OVRManager.RemoveAllHandlers();
            OVRPlugin.userPresent = false;
            SteamVR_Controller.ResetState();
            Console.SetError(oldError_);
            Directory.Delete(DataPath, true);
        }
    }
}
