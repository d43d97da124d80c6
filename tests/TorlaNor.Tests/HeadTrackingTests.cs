/*
 * Drives the main scene with an XR device flagged present and checks, through a loopback OSC peer
 * in the spatializer's place, which rotation matrices the scene sends. No matrix is sent while the
 * head is still, one carrying the camera's world matrix is sent after it turns, and an identity
 * matrix is sent at quit. Each test sets XRDevice.isPresent before building the scene and clears
 * it in finally, so a failed assertion does not leave the flag set for the next test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.XR;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// Head tracking in the main scene with a headset present: the headset camera's pose goes to
    /// the spatializer, played by a UDP socket.
    /// </summary>
    public class HeadTrackingTests
    {
        /// <summary>
        /// The 4x4 identity as 16 boxed floats, the shape the OSC decoder yields, so Assert.Equal
        /// can compare it element by element with a received argument array.
        /// </summary>
        private static readonly object[] Identity = { 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f };

        [Fact]
        public void ChangedHeadPoseGoesToTheSpatializerAndIdentityOnQuit()
        {
            XRDevice.isPresent = true;
            try
            {
                using (var daw = new OscPeer())
                using (var plugin = new OscPeer())
                using (var scene = new MainScene(daw, plugin))
                {
                    var head = GameObject.Find("OvrCamera").transform;
                    // Two frames let the scene start up, and draining and clearing then discards
                    // what it sent so far, so only later messages count.
                    scene.Frames(2);
                    plugin.Drain();
                    plugin.Received.Clear();
                    scene.Frames(30);
                    // A head that has not moved for 30 frames produces no matrix.
                    Assert.Empty(Matrices(plugin));

                    head.localRotation = Quaternion.Euler(10f, 30f, 0f);
                    scene.Frames(30);
                    // Thirty frames after the turn, exactly one matrix has arrived, not one per
                    // frame.
                    var sent = Assert.Single(Matrices(plugin));
                    var pose = head.localToWorldMatrix;
                    // Index i maps to row i / 4 and column i % 4, so the arguments are compared
                    // row by row: i = 6 reads pose[1, 2].
                    Assert.Equal(Enumerable.Range(0, 16).Select(i => pose[i / 4, i % 4]), sent.Cast<float>());

                    PlayerLoop.Quit();
                    // Quitting sends exactly one more matrix, the identity.
                    Assert.Equal(Identity, Assert.Single(Matrices(plugin)));
                    // Errors holds what the loop printed to Console.Error, and passing it as the
                    // message shows it when the check fails.
                    Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
                }
            }
            finally
            {
                XRDevice.isPresent = false;
            }
        }

        [Fact]
        public void WithHeadRotationSendingOffAPoseSendsNothingButQuitStillResets()
        {
            XRDevice.isPresent = true;
            try
            {
                using (var daw = new OscPeer())
                using (var plugin = new OscPeer())
                using (var scene = new MainScene(daw, plugin))
                {
                    scene.Frames(2);
                    // Head-rotation sending is switched off through the settings window's handler
                    // before the baseline is drained.
                    scene.Find("GuiSettings").GetComponent<GuiProjectSettingsBehaviour>().UnityEventSetSendingHeadRotationToRalvaRa(false);
                    plugin.Drain();
                    plugin.Received.Clear();

                    GameObject.Find("OvrCamera").transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
                    scene.Frames(30);
                    Assert.Empty(Matrices(plugin));

                    PlayerLoop.Quit();
                    // With sending off the turn produced nothing, yet quit still sends the
                    // identity.
                    Assert.Equal(Identity, Assert.Single(Matrices(plugin)));
                }
            }
            finally
            {
                XRDevice.isPresent = false;
            }
        }

        /// <summary>The rotation matrices that arrived since the last call, 16 arguments each.</summary>
        private static object[][] Matrices(OscPeer plugin)
        {
            // Drain returns only datagrams waiting now, so each call sees messages since the
            // previous one; any rotation message without 16 arguments fails the test.
            var matrices = plugin.Drain().Where(m => m.Item1 == "/spatcon/rotationmatrix").Select(m => m.Item2).ToArray();
            Assert.All(matrices, m => Assert.Equal(16, m.Length));
            return matrices;
        }
    }
}
