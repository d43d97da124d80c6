/*
 * The DAW link is tested in the main scene, with UDP peers playing the DAW and the spatializer.
 * Most tests send OSC messages to the scene's receive port, wait with OscPeer.RunUntil for the
 * last one to show, and then compare each view through the Views table. Items finds a view's items
 * by their exact type, inactive ones included. Part and Shown dig a named child out of an item and
 * read its input field, Text or TextMesh. Keep-alive timing is checked by stepping frames by hand
 * and recording Time.time at each arrival. One test checks OscConverter on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using extOSC;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using OscMessage = TorlaNor.Core.OscMessage;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The DAW link in the main scene, with the DAW and the spatializer played by UDP sockets.
    /// </summary>
    public class DawLinkTests
    {
        /// <summary>Each view of the session: its object, its item type and its name text.</summary>
        private static readonly (string View, Type Item, string Name)[] Views =
        {
            ("MainSpaceSourceList", typeof(MainSpaceSourceBehaviour), "trackName"),
            ("MinimapView", typeof(MinimapSourceBehaviour), "minimapHighlightName"),
            ("MeteringBridgeView", typeof(MeterBridgeItemBehaviour), "nameText"),
            ("SourceListView", typeof(SourceListItemBehaviour), "nameText"),
            ("GuiSources", typeof(GuiSourceListItemBehaviour), "nameText"),
            ("EquirectangularView", typeof(EquirectangularSourceBehaviour), "trackName"),
        };

        [Fact]
        public void KeepAliveGoesToTheDawAndWhileHeadRotationIsOnToTheSpatializer()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var toDaw = new List<float>();
                var toPlugin = new List<float>();
                // 124 frames of 0.05 s span about 6.2 s, and head rotation is switched off at
                // frame 62, about 3.1 s. With a 1.5 s period that leaves room for five keep-alives
                // to the DAW and three to the plugin.
                for (int frame = 0; frame < 124; ++frame)
                {
                    if (frame == 62)
                    {
                        scene.Find("GuiSettings").GetComponent<GuiProjectSettingsBehaviour>().UnityEventSetSendingHeadRotationToRalvaRa(false);
                    }
                    PlayerLoop.Frame(0.05f);
                    if (KeepAlives(daw, toDaw))
                    {
                        // The DAW answers on the same address.
                        daw.Send(scene.ReceivePort, "/spatcon/connected", 1);
                    }
                    KeepAlives(plugin, toPlugin);
                }

                Assert.Equal(5, toDaw.Count);
                Assert.Equal(3, toPlugin.Count);
                // Zip with Skip(1) pairs each time with the next one; every gap must be 1.5 s
                // within 0.06, which is a little more than one frame.
                Assert.All(toDaw.Zip(toDaw.Skip(1), (a, b) => b - a), gap => Assert.Equal(1.5f, gap, 0.06f));
                Assert.All(toPlugin.Zip(toPlugin.Skip(1), (a, b) => b - a), gap => Assert.Equal(1.5f, gap, 0.06f));
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void TracksFromTheDawShowInEveryViewAndFewerRemoveThem()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var port = scene.ReceivePort;
                var names = new[] { "Vox", "Gtr", "Bass" };
                daw.Send(port, "/trackcount", 3);
                for (int i = 0; i < names.Length; ++i)
                {
                    daw.Send(port, "/track/" + (i + 1) + "/name", names[i]);
                }
                daw.Send(port, "/track/2/vu", 0.5f);
                daw.Send(port, "/track/2/volume", 0.7f);
                daw.Send(port, "/track/2/volume/db", -3.04f);
                daw.Send(port, "/track/2/mute", 1f);
                daw.Send(port, "/track/2/solo", 1f);
                daw.Send(port, "/track/2/roompreset", 2);
                daw.Send(port, "/track/2/position", 1f, 0f, 2f, 1);
                daw.Send(port, "/track/2/automationmode", (int)AutomationMode.Read);
                daw.Send(port, "/track/2/directgain", 0.8f);
                daw.Send(port, "/track/2/reflectiongain", 0.5f);
                daw.Send(port, "/track/2/reverbgain", 1f);
                // Reverb gain is the last value sent, so waiting until it shows 24.0 means the
                // earlier messages have been taken.
                Assert.True(OscPeer.RunUntil(() => Items("GuiSources").Length == 3 && Shown(Items("GuiSources")[1], "reverbGainInputField") == "24.0"));

                foreach (var view in Views)
                {
                    Assert.Equal(names, Items(view.View).Select(item => Shown(item, view.Name)));
                }
                var list = Items("SourceListView")[1];
                var gui = Items("GuiSources")[1];
                var equirectangular = Items("EquirectangularView")[1];
                var bridge = Items("MeteringBridgeView")[1];
                var source = (MainSpaceSourceBehaviour)Items("MainSpaceSourceList")[1];
                var minimapSource = Items("MinimapView")[1];
                // Position (1, 0, 2) gives azimuth atan(1/2) ≈ 26.6°, shown as 27°, elevation 0°
                // and distance √5 ≈ 2.236, shown as 2.2. The -3.04 dB level shows as -3.0, room
                // preset 2 as "Reflections Only" and the Read mode as READ. The child names differ
                // from view to view and are spelled as they stand in the scene.
                var values = new[] { "-3.0", "27°", "0°", "2.2", "Reflections Only", "READ" };
                Assert.Equal(values, new[] { "levelText", "azimutText", "elevationtText", "distanceText", "roomPresetText", "automationModeText" }.Select(n => Shown(list, n)));
                Assert.Equal(values, new[] { "levelText", "azimutText", "elevationtText", "distanceText", "roomPresetText", "automationModeText" }.Select(n => Shown(gui, n)));
                Assert.Equal(values, new[] { "levelText", "azimuthText", "elevationText", "distanceText", "roompresetText", "automationText" }.Select(n => Shown(equirectangular, n)));
                Assert.Equal("-3.0", Shown(bridge, "levelText"));
                // Direct gain 0.8, reflection gain 0.5 and reverb gain 1 show as 0.0, -36.0 and
                // 24.0.
                Assert.Equal(new[] { "0.0", "-36.0", "24.0" }, new[] { "directGainInputField", "reflectionGainInputField", "reverbGainInputField" }.Select(n => Shown(gui, n)));

                // Solo and mute of 1 show as on in every view, each through that view's own kind
                // of control.
                Assert.True(Part<Toggle>(gui, "tglSolo").isOn && Part<Toggle>(gui, "tglMute").isOn);
                Assert.True(Part<ButtonBehaviour>(list, "soloToggle").Controller.IsToggled() && Part<ButtonBehaviour>(list, "muteToggle").Controller.IsToggled());
                Assert.True(Part<ButtonBehaviour>(bridge, "soloButton").Controller.IsToggled() && Part<ButtonBehaviour>(bridge, "muteButton").Controller.IsToggled());
                Assert.True(Part<Transform>(equirectangular, "soloMute").gameObject.activeSelf);
                Assert.True(source.Solo && source.Mute && Part<Transform>(source, "automationRead").gameObject.activeSelf);

                // A volume of 0.7 becomes a fader fill of 0.7, to three decimals, in each view.
                Assert.Equal(0.7f, Part<Image>(gui, "faderLevelImage").fillAmount, 3);
                Assert.Equal(0.7f, Part<Image>(list, "faderLevelImage").fillAmount, 3);
                Assert.Equal(0.7f, Part<Image>(bridge, "faderImage").fillAmount, 3);
                Assert.Equal(0.7f, source.Level, 3);
                // A VU of 0.5 is checked only as falling between 0.8 and 0.9 in every meter.
                Assert.All(new[] { Part<Image>(gui, "meterImage").fillAmount, Part<Image>(list, "meterImage").fillAmount, Part<Image>(bridge, "meterImage").fillAmount, source.MeterValue, ((MinimapSourceBehaviour)minimapSource).MeterValue }, meter => Assert.InRange(meter, 0.8f, 0.9f));
                Assert.True(source.gameObject.activeInHierarchy);
                Toward(new Vector3(1f, 0f, 2f), source.transform.localPosition);
                Toward(new Vector3(1f, 0f, 2f), minimapSource.transform.localPosition);

                // Dropping the count to 1 must remove Gtr and Bass from every view, not just hide
                // them.
                daw.Send(port, "/trackcount", 1);
                Assert.True(OscPeer.RunUntil(() => Items("GuiSources").Length == 1));
                foreach (var view in Views)
                {
                    Assert.Equal(new[] { "Vox" }, Items(view.View).Select(item => Shown(item, view.Name)));
                }
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void ChannelRemovedAndAddedAgainTakesTheDawsValuesInEveryView()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var port = scene.ReceivePort;
                daw.Send(port, "/trackcount", 2);
                daw.Send(port, "/track/2/name", "Gtr");
                daw.Send(port, "/track/2/position", 1f, 0f, 2f, 1);
                // Channel 2 is removed and added again before its new name and position arrive;
                // channel 1 never gets a name, so every view shows an empty name for it.
                daw.Send(port, "/trackcount", 1);
                daw.Send(port, "/trackcount", 2);
                daw.Send(port, "/track/2/name", "Keys");
                daw.Send(port, "/track/2/position", -2f, 0f, 2f, 1);
                // Position (-2, 0, 2) gives azimuth -45°, and the re-added channel must show it
                // instead of the 27° its old position would give.
                Assert.True(OscPeer.RunUntil(() => Items("GuiSources").Length == 2 && Shown(Items("GuiSources")[1], "azimutText") == "-45°"));

                foreach (var view in Views)
                {
                    Assert.Equal(new[] { "", "Keys" }, Items(view.View).Select(item => Shown(item, view.Name)));
                }
                Assert.Equal("-45°", Shown(Items("SourceListView")[1], "azimutText"));
                Assert.Equal("-45°", Shown(Items("EquirectangularView")[1], "azimuthText"));
                Toward(new Vector3(-2f, 0f, 2f), Items("MainSpaceSourceList")[1].transform.localPosition);
                Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
            }
        }

        [Fact]
        public void MessagesOfAnotherTypeAreNotTakenAndTheNextOnesAre()
        {
            using (var daw = new OscPeer())
            using (var plugin = new OscPeer())
            using (var scene = new MainScene(daw, plugin))
            {
                var port = scene.ReceivePort;
                // The float count and the int dB value are not taken and log an
                // InvalidCastException; the three-argument position is not taken either. The int
                // count and the name are taken, so the level stays 0.0 and the azimuth stays
                // "---".
                daw.Send(port, "/trackcount", 2f);
                daw.Send(port, "/trackcount", 1);
                daw.Send(port, "/track/1/volume/db", -6);
                daw.Send(port, "/track/1/position", 1f, 0f, 2f);
                daw.Send(port, "/track/1/name", "Vox");
                Assert.True(OscPeer.RunUntil(() => Items("GuiSources").Length == 1 && Shown(Items("GuiSources")[0], "nameText") == "Vox"));

                Assert.Equal("0.0", Shown(Items("GuiSources")[0], "levelText"));
                Assert.Equal("---", Shown(Items("GuiSources")[0], "azimutText"));
                Assert.Contains("InvalidCastException", scene.Errors.ToString());
            }
        }

        [Fact]
        public void OscConverterCarriesIntFloatAndStringOnly()
        {
            // Int, float and string map to their OSCValueType and come back unchanged; a double or
            // a bool throws NotSupportedException.
            var values = OscConverter.Convert(new OscMessage("/a", new object[] { 3, 0.5f, "Vox" })).Values;
            Assert.Equal(new[] { OSCValueType.Int, OSCValueType.Float, OSCValueType.String }, values.Select(v => v.Type));
            Assert.Equal(new object[] { 3, 0.5f, "Vox" }, OscConverter.Convert(new OSCMessage("/a", values.ToArray())).Arguments);
            Assert.Throws<NotSupportedException>(() => OscConverter.Convert(new OscMessage("/a", new object[] { 0.5 })));
            Assert.Throws<NotSupportedException>(() => OscConverter.Convert(new OscMessage("/a", new object[] { true })));
        }

        private static void Toward(Vector3 direction, Vector3 position)
        {
            // Only the direction is checked, within 1°, together with a nonzero distance from the
            // origin, so any length along the sent direction passes.
            Assert.True(position.magnitude > 0f && Vector3.Angle(direction, position) < 1f, position.ToString());
        }

        private static bool KeepAlives(OscPeer peer, List<float> times)
        {
            var arrived = false;
            // Each keep-alive must carry exactly the int 1; its arrival is stamped with the
            // current Time.time.
            foreach (var message in peer.Drain(2).Where(m => m.Item1 == "/spatcon/connected"))
            {
                Assert.Equal(new object[] { 1 }, message.Item2);
                times.Add(Time.time);
                arrived = true;
            }
            return arrived;
        }

        /// <summary>The items of a view, shown or hidden, in their order.</summary>
        private static Component[] Items(string view)
        {
            // First throws when the view isn't in Views; the exact type match leaves out
            // subclasses, and the true argument takes in inactive items.
            var type = Views.First(v => v.View == view).Item;
            var root = PlayerLoop.SceneObjects.First(o => o.name == view);
            return root.GetComponentsInChildren<Component>(true).Where(c => c.GetType() == type).ToArray();
        }

        private static T Part<T>(Component item, string name)
        {
            // GetComponent gives null when the named object lacks T, and Shown relies on that to
            // try the next kind of text.
            return item.GetComponentsInChildren<Transform>(true).First(t => t.name == name).GetComponent<T>();
        }

        /// <summary>What the screen line `name: text` of an item's text shows.</summary>
        private static string Shown(Component item, string name)
        {
            var field = Part<InputField>(item, name);
            // An input field is tried first, then Text, then TextMesh, because the gain values
            // live in input fields; Trim drops any padding.
            var text = field != null ? field.text : Part<Text>(item, name)?.text ?? Part<TextMesh>(item, name).text;
            return text.Trim();
        }
    }
}
