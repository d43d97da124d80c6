/*
 * Recording tests drive the main scene with UDP peers standing in for the DAW and the spatializer.
 * Each test waits with OscPeer.RunUntil until the source rows show what was sent. A take is
 * started with the R key and ended either through the recorder's GUI handler or by a /play with 0
 * from the DAW. The .dear files the take leaves in the scene's data folder are then read back as
 * JSON. One test converts a list of position automations into an animation clip without a scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorlaNor.ralvaRaAnimations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// R1 and R2: position automation takes in the main scene, with the DAW played by a UDP
    /// socket, written as one .dear file per channel beside the (temporary) project; and the
    /// clips made from a recording.
    /// </summary>
    public class AutomationRecordingTests
    {
        [Fact]
        public void RKeyTakeRecordsPositionsFromTheDawAndTheGuiToggleWritesThem()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                scene.Frames(2);
                daw.Send(scene.ReceivePort, "/trackcount", 1);
                daw.Send(scene.ReceivePort, "/track/1/name", "Vox");
                daw.Send(scene.ReceivePort, "/time", 10f);
                daw.Send(scene.ReceivePort, "/track/1/position", 0f, 0f, 1f, 1);
                // Waiting until the row shows 1.0 makes sure the position is taken before the take
                // starts; the drain then clears older messages so the /play raised by the key is
                // found alone.
                Assert.True(OscPeer.RunUntil(() => Distance(0) == "1.0"));
                daw.Drain();
                var recordingImage = GameObject.Find("recordingState").GetComponent<Image>();
                Assert.False(recordingImage.enabled);

                // A single frame with R down starts the take: the DAW gets /play with 1 and the
                // recording image turns on.
                Input.SetKeyDown(KeyCode.R);
                scene.Frames(1);
                Assert.Equal(new object[] { 1f }, daw.Drain().Single(m => m.Item1 == "/play").Item2);
                Assert.True(recordingImage.enabled);

                // The DAW time moves from 10 to 12.5, so the new keys land 2.5 s into the take.
                daw.Send(scene.ReceivePort, "/time", 12.5f);
                daw.Send(scene.ReceivePort, "/track/1/position", 0f, 2f, 0f, 1);
                Assert.True(OscPeer.RunUntil(() => Distance(0) == "2.0"));
                // The handler is called directly, as the GUI toggle would call it; it ends the
                // take, sends /stop and writes the file.
                GameObject.Find("GuiAutomationRecorder").GetComponent<GuiAutomationRecorderBehaviour>().UnityEventToggleRecording();

                Assert.Single(daw.Drain(), m => m.Item1 == "/stop");
                Assert.False(recordingImage.enabled);
                // The file name joins the temp project's name and the track name.
                var keys = Read(scene, "project_temp_01_Vox.dear");
                // Expected keys: the position held at the start of the take (distance 1) at time
                // 0, then two keys at 2.5 with the new position.
                Assert.Equal(new[] { 0f, 2.5f, 2.5f }, keys.Select(k => k.Timecode));
                Assert.Equal(new[] { new Vector3(0f, 0f, 1f), new Vector3(0f, 2f, 0f), new Vector3(0f, 2f, 0f) }, keys.Select(k => k.Position));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void ClipHasOneLocalPositionCurvePerAxisKeyedAtTheRecordedTimes()
        {
            var clip = AnimationClipConverter.ConvertToAnimationClip(new List<PositionAutomation>
            {
                new PositionAutomation(0f, new Vector3(1f, 2f, 3f)),
                new PositionAutomation(1.5f, new Vector3(-4f, 5f, 6f)),
            });

            Assert.True(clip.legacy);
            Assert.Equal(new[] { "localPosition.x", "localPosition.y", "localPosition.z" }, clip.Curves.Select(c => c.PropertyName));
            Assert.All(clip.Curves, c => Assert.Equal(typeof(Transform), c.Type));
            // An empty path addresses the clip's own object; the y curve gets y=2 at time 0 and
            // y=5 at time 1.5.
            var y = clip.GetCurve(string.Empty, typeof(Transform), "localPosition.y").keys;
            Assert.Equal(new[] { 0f, 1.5f }, y.Select(k => k.time));
            Assert.Equal(new[] { 2f, 5f }, y.Select(k => k.value));
            Assert.Equal(-4f, clip.GetCurve(string.Empty, typeof(Transform), "localPosition.x").keys[1].value);
            Assert.Equal(6f, clip.GetCurve(string.Empty, typeof(Transform), "localPosition.z").keys[1].value);
        }

        [Fact]
        public void StopFromTheDawEndsTheTakeAndOnlyVisibleSpatializedChannelsAreWritten()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                scene.Frames(2);
                daw.Send(scene.ReceivePort, "/trackcount", 3);
                daw.Send(scene.ReceivePort, "/track/1/name", "Vox");
                daw.Send(scene.ReceivePort, "/track/1/position", 0f, 0f, 1f, 1);
                // Track 2 is sent with 0 as the last argument where the others get 1, and no file
                // is written for it.
                daw.Send(scene.ReceivePort, "/track/2/position", 0f, 0f, 2f, 0);
                daw.Send(scene.ReceivePort, "/track/3/position", 0f, 0f, 3f, 1);
                Assert.True(OscPeer.RunUntil(() => Distance(2) == "3.0"));
                // Row index 2 is the third channel; its visibility is turned off through its own
                // handler before the take.
                var hidden = Rows()[2];
                hidden.IsVisible = false;
                hidden.UnityEventToggleVisibilty();

                Input.SetKeyDown(KeyCode.R);
                scene.Frames(1);
                // A /play with 0 from the DAW ends the take, and the wait lasts until the file
                // appears.
                daw.Send(scene.ReceivePort, "/play", 0f);
                var file = Path.Combine(scene.DataPath, "project_temp_01_Vox.dear");
                Assert.True(OscPeer.RunUntil(() => File.Exists(file)));

                Assert.False(GameObject.Find("recordingState").GetComponent<Image>().enabled);
                // Only Vox's file exists: neither track 2 nor the hidden track 3 is written.
                Assert.Single(Directory.GetFiles(scene.DataPath, "*.dear"));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        /// <summary>The desktop source list's rows, one a channel.</summary>
        private static GuiSourceListItemBehaviour[] Rows()
        {
            // The rows are used in hierarchy order, index 0 being channel 1.
            return GameObject.Find("GuiSources").GetComponentsInChildren<GuiSourceListItemBehaviour>();
        }

        private static string Distance(int channel)
        {
            var rows = Rows();
            // Null while the row doesn't exist yet, so the RunUntil polls keep going instead of
            // throwing.
            return rows.Length > channel ? rows[channel].transform.Find("distanceText").GetComponent<Text>().text.Trim() : null;
        }

        private static List<PositionAutomation> Read(MainScene scene, string name)
        {
            // A .dear file holds a JSON object wrapping the list, since JsonUtility can't parse a
            // bare top-level array.
            return JsonUtility.FromJson<SerializableList<PositionAutomation>>(File.ReadAllText(Path.Combine(scene.DataPath, name))).List;
        }
    }
}
