/*
 * Loads, switches and unloads a video through the desktop settings window's events, driven by
 * command lines. It checks which environment objects are active, what the window's fields show,
 * and the video's time as the DAW moves the transport. One scene, with a DAW peer and a plugin
 * peer, serves the whole sequence, so each step starts from the state the previous one left.
 */
using System;
using System.IO;
using RenderHeads.Media.AVProVideo;
using TorlaNor.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// P4: a video loaded and unloaded from the desktop window, through VrVideoPlayer and
    /// AvProMediaPlayer; the environment follows it and the transport's time moves it.
    /// </summary>
    public class VideoTests
    {
        private static bool Active(string name)
        {
            // GameObject.Find returns only active objects, so this checks that the named object
            // both exists and is active.
            return GameObject.Find(name) != null;
        }

        [Fact]
        public void LoadedVideoSwitchesTheEnvironmentAndFollowsTheTransport()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var commands = new Commands();
                var video = Path.Combine(scene.DataPath, "clip.mp4");
                // Four bytes make a non-empty file, unlike the broken one below.
                File.WriteAllBytes(video, new byte[] { 1, 2, 3, 4 });
                var mediaPlayer = GameObject.Find("mediaPlayer").GetComponent<MediaPlayer>();
                scene.Frames(2);
                Assert.True(Active("startRoom"));
                Assert.False(Active("video360"));

                // The path command supplies the file that the load event opens, as the VideoPath
                // check confirms.
                commands.Run("path " + video);
                commands.Run("send GuiSettings UnityEventLoadVideo");
                scene.Frames(2);
                Assert.Equal(video, mediaPlayer.VideoPath);
                Assert.False(Active("startRoom"));
                // A loaded video replaces the start room with the mono 360 view.
                Assert.True(Active("video360") && Active("video360Mono"));
                Assert.False(Active("video2D"));
                // The name field shows the file name without its extension.
                Assert.Equal("clip", GameObject.Find("videoNameText").GetComponent<InputField>().text);
                Assert.Equal("00:01:00:00", GameObject.Find("sessionLengthInputField").GetComponent<InputField>().text);

                commands.Run("send GuiSettings UnityEventSetVideoOffset 00:00:10:00");
                daw.Send(scene.ReceivePort, "/time", 12f);
                // With a 10 s offset, the DAW's 12 s puts the video at 2 s.
                Assert.True(OscPeer.RunUntil(() => mediaPlayer.Control.GetCurrentTimeMs() == 2000f));

                // Stereoscopy 3 switches to the flat view, which is shown inside the start room.
                commands.Run("send GuiSettings UnityEventSetVideoStereoscopy 3");
                scene.Frames(2);
                Assert.True(Active("startRoom") && Active("video2D"));
                Assert.False(Active("video360"));

                commands.Run("send GuiSettings UnityEventUnloadVideo");
                scene.Frames(2);
                Assert.True(Active("startRoom"));
                Assert.False(Active("video360") || Active("video2D"));
                Assert.Equal("", GameObject.Find("videoNameText").GetComponent<InputField>().text);

                // A picked video that fails to load leaves the project opened next its saved length.
                var broken = Path.Combine(scene.DataPath, "broken.mp4");
                // An empty file fails to load, and the name field shows the error text.
                File.WriteAllBytes(broken, new byte[0]);
                commands.Run("path " + broken);
                commands.Run("send GuiSettings UnityEventLoadVideo");
                scene.Frames(2);
                Assert.Equal("Error!", GameObject.Find("videoNameText").GetComponent<InputField>().text);
                var project = Path.Combine(scene.DataPath, "film.spatcon");
                File.WriteAllText(project, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { videoPath = video, sessionLength = 100f }));
                commands.Run("path " + project);
                commands.Run("send GuiSettings UnityEventLoadProject");
                scene.Frames(2);
                Assert.Equal(video, mediaPlayer.VideoPath);
                // The project's 100 s formats as 00:01:40:00.
                Assert.Equal("00:01:40:00", GameObject.Find("sessionLengthInputField").GetComponent<InputField>().text);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }
    }
}
