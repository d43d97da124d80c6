using System;
using System.Linq;
using TorlaNor.Core;
using UnityEngine;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The DAW link as Main joins it: OscManager, ReaperTransport, OscComponentFactory,
    /// VirtualSession and DawConnectionRoutine, with the DAW played by a UDP socket.
    /// </summary>
    public class DawLinkTests : IDisposable
    {
        private readonly OscPeer daw_ = new OscPeer();
        private readonly int localPort_ = OscPeer.FreePort();
        private readonly VirtualSession session_;

        public DawLinkTests()
        {
            PlayerLoop.Reset();
            var host = new GameObject("Main");
            var starter = host.AddComponent<CoroutineStarter>();
            var oscManager = new OscManager(host);
            var transport = new ReaperTransport(oscManager.Transmitter, oscManager.Receiver);
            transport.ApplyConnectionParameters(localPort_, daw_.Port, "127.0.0.1");
            var factory = new OscComponentFactory(transport.GetReceiver(), transport.GetTransmitter(), new ForeignSourceVisibilityController());
            session_ = new VirtualSession(factory);
            new DawConnectionRoutine(starter, factory).StartRoutine();
        }

        [Fact]
        public void KeepAliveGoesToTheDawEveryOneAndAHalfSeconds()
        {
            var arrivals = new System.Collections.Generic.List<float>();
            for (int frame = 0; frame <= 310; ++frame)
            {
                foreach (var message in daw_.Drain(0).Where(m => m.Item1 == "/spatcon/connected"))
                {
                    Assert.Equal(1, message.Item2.Single());
                    arrivals.Add(Time.time);
                }
                PlayerLoop.Frame(0.01f);
                System.Threading.Thread.Sleep(1);
            }
            daw_.Drain();

            Assert.Equal(3, daw_.Messages("/spatcon/connected").Count);
            Assert.Equal(1.5f, arrivals[1] - arrivals[0], 1);
            Assert.Equal(1.5f, arrivals[2] - arrivals[1], 1);
        }

        [Fact]
        public void TrackCountAndNamesFromTheDawBuildTheSession()
        {
            daw_.Send(localPort_, "/trackcount", 2);
            Assert.True(OscPeer.RunUntil(() => session_.ChannelCount == 2));
            daw_.Send(localPort_, "/track/1/name", "Vox");
            Assert.True(OscPeer.RunUntil(() => session_.GetChannel(0).ChannelName.Value == "Vox"));
            Assert.Equal(2, session_.Channels.Count);

            daw_.Send(localPort_, "/trackcount", 1);
            Assert.True(OscPeer.RunUntil(() => session_.ChannelCount == 1));
            Assert.Single(session_.Channels);
            Assert.Equal("Vox", session_.Channels[0].ChannelName.Value);
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            daw_.Dispose();
        }
    }
}
