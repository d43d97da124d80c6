/*
 * Pins down interaction rules as plain unit checks without a scene. The first check covers the
 * table by which NodeTransition.Resolve merges two policies. The next two cover how a parent that
 * blocks defers its children's switches until a release and then applies only the last one, and
 * how a release that nothing blocked is absorbed. The last two cover which polar points an
 * AngularSection accepts and how PassiveTimer reads its remaining time from an injected clock. The
 * Child helper and the Clock fake supply the nodes and times these checks use.
 */
using System.Collections.Generic;
using Xunit;
using Policy = TorlaNor.NodeTransition.Policy;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The rules the VR jobs rest on: how the trees' policies combine and hold child switches back,
    /// the ring menu's sections, and the calibration's timer.
    /// </summary>
    public class InteractionRuleTests
    {
        /// <summary>
        /// Block and Release cancel to Pass in either order, Pass is neutral so the other side
        /// wins, and equal policies stay as they are.
        /// </summary>
        [Theory]
        [InlineData(Policy.Pass, Policy.Pass, Policy.Pass)]
        [InlineData(Policy.Pass, Policy.Block, Policy.Block)]
        [InlineData(Policy.Block, Policy.Pass, Policy.Block)]
        [InlineData(Policy.Release, Policy.Pass, Policy.Release)]
        [InlineData(Policy.Pass, Policy.Release, Policy.Release)]
        [InlineData(Policy.Block, Policy.Release, Policy.Pass)]
        [InlineData(Policy.Release, Policy.Block, Policy.Pass)]
        [InlineData(Policy.Block, Policy.Block, Policy.Block)]
        [InlineData(Policy.Release, Policy.Release, Policy.Release)]
        public void PoliciesCombine(Policy first, Policy second, Policy combined)
        {
            Assert.Equal(combined, NodeTransition.Resolve(first, second));
        }

        [Fact]
        public void ChildSwitchesWaitForTheBlockToEndAndTheLastOneWins()
        {
            var parent = new InteractionNode();
            var selected = new List<string>();
            // A is in the list before any switch is requested, so adding the first child selects
            // it.
            var selectA = Child(parent, "A", selected);
            var selectB = Child(parent, "B", selected);
            var selectC = Child(parent, "C", selected);
            parent.TriggerContinuouslyPressed += info => Policy.Block;
            parent.TriggerUpPressed += info => Policy.Release;
            var info = new InteractionInfo();

            // A held trigger blocks every frame, yet one release ends the block.
            parent.TriggerContinuouslyPress(info);
            // B and C are requested while blocks keep arriving each frame, and neither is applied
            // yet.
            selectB();
            parent.TriggerContinuouslyPress(info);
            selectC();
            parent.TriggerContinuouslyPress(info);
            Assert.Equal(new[] { "A" }, selected);
            parent.TriggerUpPress(info);
            // One release applies only the last request, C, and B is dropped.
            Assert.Equal(new[] { "A", "C" }, selected);

            // Without a block a switch is at once.
            selectA();
            Assert.Equal(new[] { "A", "C", "A" }, selected);
        }

        [Fact]
        public void AReleaseThatNothingBlockedLeavesLaterBlocksWhole()
        {
            // The child blocked under another top node, as when the welcome's tree is replaced
            // during a press; its release reaches the new top without a block.
            var child = new InteractionNode();
            child.MenuDownPressed += info => Policy.Block;
            child.MenuUpPressed += info => Policy.Release;
            var info = new InteractionInfo();
            new InteractionNode().AddChild(child);
            // The block is raised while the child still sits under the first parent.
            child.MenuDownPress(info);
            var top = new InteractionNode();
            top.AddChild(child);
            var selected = new List<string>();
            var selectOther = Child(top, "other", selected);
            // This release reaches top, which saw no block. If it were counted, the later GripDown
            // block would be cancelled at once and selectOther would apply early.
            top.MenuUpPress(info);

            top.GripDownPressed += i => Policy.Block;
            top.GripUpPressed += i => Policy.Release;
            top.GripDownPress(info);
            selectOther();
            // The grip block holds the switch back as a whole block should.
            Assert.Empty(selected);
            top.GripUpPress(info);
            Assert.Equal(new[] { "other" }, selected);
        }

        /// <summary>
        /// Arguments are the centre angle, width, dead zone and max distance, then the cursor's
        /// angle and distance. With centre 0 and width 90 the wedge spans 45 degrees either side:
        /// 45 is inside, 46 is outside, and 350 is inside because angles wrap. Centre 270 spans 225
        /// to 315, so 10 is outside. Distance 0.1 equals the dead zone and is outside, while 1
        /// equals the maximum and is inside. With a full circle and a dead zone of 0, distance 0 is
        /// still outside.
        /// </summary>
        [Theory]
        [InlineData(0f, 90f, 0.1f, 1f, 45f, 0.5f, true)]
        [InlineData(0f, 90f, 0.1f, 1f, 46f, 0.5f, false)]
        [InlineData(0f, 90f, 0.1f, 1f, 350f, 0.5f, true)]
        [InlineData(270f, 90f, 0.1f, 1f, 10f, 0.5f, false)]
        [InlineData(0f, 90f, 0.1f, 1f, 0f, 0.1f, false)]
        [InlineData(0f, 90f, 0.1f, 1f, 0f, 1f, true)]
        [InlineData(0f, 90f, 0.1f, 1f, 0f, 1.01f, false)]
        [InlineData(0f, 360f, 0f, 0.1f, 200f, 0.05f, true)]
        [InlineData(0f, 360f, 0f, 0.1f, 0f, 0f, false)]
        public void RingSectionsHoldTheirWedgeBetweenDeadZoneAndEdge(float angle, float width, float deadZone, float maxDistance, float cursorAngle, float cursorDistance, bool inside)
        {
            var section = new AngularSection(angle, width, deadZone, maxDistance);
            Assert.Equal(inside, section.IsInsideSection(new PolarCoordinates(cursorAngle, cursorDistance)));
        }

        [Fact]
        public void PassiveTimerCountsDownOnTheClockAndStops()
        {
            // The clock starts at 10, and a new timer reports Paused before any Start.
            var clock = new Clock { RealtimeSinceStartup = 10f };
            var timer = new PassiveTimer(clock);
            Assert.Equal(TimerStatus.Status.Paused, timer.GetStatus().State);

            // Starting 1.5 seconds at 10 sets the end at 11.5, so at 11 0.5 remains, and at 11.6
            // the timer is Finished with remaining time clamped to 0.
            timer.Start(1.5f);
            clock.RealtimeSinceStartup = 11f;
            Assert.Equal(TimerStatus.Status.Running, timer.GetStatus().State);
            Assert.Equal(0.5f, timer.GetStatus().RemainingTime, 3);
            clock.RealtimeSinceStartup = 11.6f;
            Assert.Equal(TimerStatus.Status.Finished, timer.GetStatus().State);
            Assert.Equal(0f, timer.GetStatus().RemainingTime);

            // A restart counts from now; a stop pauses with nothing left.
            timer.Start(1.5f);
            // The restart at 11.6 ends at 13.1, so at 12.6 0.5 remains.
            clock.RealtimeSinceStartup = 12.6f;
            Assert.Equal(0.5f, timer.GetStatus().RemainingTime, 3);
            // After Stop the timer stays Paused with nothing left, however far the clock moves.
            timer.Stop();
            clock.RealtimeSinceStartup = 20f;
            Assert.Equal(TimerStatus.Status.Paused, timer.GetStatus().State);
            Assert.Equal(0f, timer.GetStatus().RemainingTime);
        }

        /// <summary>
        /// Adds a fresh node under parent that records name when selected, and returns the switch
        /// action AddChild hands back, so the test decides when to request the switch.
        /// </summary>
        private static System.Action Child(InteractionNode parent, string name, List<string> selected)
        {
            var child = new InteractionNode();
            child.Selected += () => selected.Add(name);
            return parent.AddChild(child);
        }

        /// <summary>
        /// A settable ITimeFrame, so the timer sees exactly the times the test sets; only
        /// RealtimeSinceStartup is read here.
        /// </summary>
        private sealed class Clock : ITimeFrame
        {
            public float SmoothedDeltaTime { get; set; }

            public float DeltaTime { get; set; }

            public float AbsoluteTime { get; set; }

            public float RealtimeSinceStartup { get; set; }
        }
    }
}
