using System;
using System.IO;
using TorlaNor.Player;
using UnityEngine;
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
            prepare?.Invoke(DataPath);
            Console.SetError(Errors);
            Scenes.Register();
            SceneManager.LoadScene(Scenes.MAIN);
        }

        public string DataPath { get; }

        public StringWriter Errors { get; } = new StringWriter();

        public GameObject Find(string name)
        {
            return GameObject.Find(name);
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
            Console.SetError(oldError_);
            Directory.Delete(DataPath, true);
        }
    }
}
