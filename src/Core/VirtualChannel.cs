/*
 * Represents one mixer channel, identified by a zero-based id, as a set of controls that the
 * component factory builds for that id. These cover name, meter, fader, mute, solo, room preset,
 * position, automation mode and three gains. A single VisibilityChanged event is raised from three
 * sources: the IsVisible setter, spatializer changes on the position, and the foreign-source
 * visibility controller. Dispose releases every control and removes the stored foreign-source
 * handler.
 */
using System;

namespace TorlaNor.Core
{
    public class VirtualChannel : IVirtualChannel
    {
        public int Id { get; private set; }
        public IText ChannelName { get; private set; }
        public IVirtualVuMeter VuMeter { get; private set; }
        public IFaderControl Fader { get; private set; }
        public IDawToggleControl Mute { get; private set; }
        public IDawToggleControl Solo { get; private set; }
        public IRoomPreset RoomPreset { get; private set; }
        public ISpatialPosition Position { get; private set; }

        public IVirtualAutomationMode AutomationMode
        {
            get { return automationMode_; }
        }

        public IVirtualParameter DirectGain { get; private set; }
        public IVirtualParameter ReflectionGain { get; private set; }
        public IVirtualParameter ReverbGain { get; private set; }
        public event Action VisibilityChanged = () => { };
        public event Action<InteractionHand> SelectionChanged = (hand) => { };
        private readonly IForeignSourceVisibilityController foreignSourceVisibilityController_;
        private readonly OnForeignSourceVisibilityUpdated onForeignSourceVisibilityChanged_;
        private readonly IVirtualAutomationMode automationMode_;
        private bool isVisible_ = true;
        private bool isVisibilityMutable_;
        private bool isTempSolo_;

        public bool TempSolo
        {
            get { return isTempSolo_; }
            // The flag becomes true only when this assignment actually switched Solo on. If Solo
            // was already on, setting true leaves the flag false. Setting false turns Solo off
            // when it is on and always clears the flag.
            set { isTempSolo_ = CompareSetSolo(value) && value; }
        }

        /// <summary>
        /// Writes Solo only when it differs and reports whether a write happened.
        /// </summary>
        bool CompareSetSolo(bool solo)
        {
            if (Solo.Value == solo) return false;
            Solo.Value = solo;
            return true;
        }

        public bool IsVisible
        {
            get { return isVisible_; }
            set
            {
                // Repeated assignments of the same value are ignored, so VisibilityChanged fires
                // only on real changes.
                if (isVisible_ == value) return;
                isVisible_ = value;
                VisibilityChanged();
            }
        }

        public bool IsVisibilityMutable
        {
            // The channel's visibility can be toggled only when the spatializer positions it or
            // when a foreign-source controller exists and is visible.
            get { return Position.IsPositionedFromSpatializer || (foreignSourceVisibilityController_ != null && foreignSourceVisibilityController_.Visible); }
        }

        public bool IsVisibleFromUser
        {
            // Visible to the user requires both the IsVisible flag and the same condition that
            // IsVisibilityMutable checks.
            get { return IsVisible && (Position.IsPositionedFromSpatializer || (foreignSourceVisibilityController_ != null && foreignSourceVisibilityController_.Visible)); }
        }

        public IHandSelection Selection { get; private set; }

        public VirtualChannel(int id, IOscComponentFactory componentFactory,
            IForeignSourceVisibilityController fsvController, IHandSelectionFactory selectionFactory = null)
        {
            Id = id;

            ChannelName = componentFactory.CreateChannelNameControl(Id);
            VuMeter = componentFactory.CreateVuMeter(Id);
            Fader = componentFactory.CreateFaderControl(Id);
            Mute = componentFactory.CreateMuteControl(Id);
            Solo = componentFactory.CreateSoloControl(Id);
            RoomPreset = componentFactory.CreateRoomPreset(Id);

            Position = componentFactory.CreatePositionControl(Id);
            automationMode_ = componentFactory.CreateAutomationModeControl(Id);
            DirectGain = componentFactory.CreateDirectGainControl(Id);
            ReflectionGain = componentFactory.CreateReflectionGainControl(Id);
            ReverbGain = componentFactory.CreateReverbGainControl(Id);
            foreignSourceVisibilityController_ = fsvController;

            // Spatializer changes can change IsVisibleFromUser, so they are forwarded as a
            // visibility change.
            Position.SpatializerChanged += () => VisibilityChanged();

            // The handler is kept in a field so that Dispose can remove this exact delegate
            // instance.
            onForeignSourceVisibilityChanged_ = () => { VisibilityChanged(); };
            if (foreignSourceVisibilityController_ != null)
                foreignSourceVisibilityController_.ForeignSourceVisibilityChanged += onForeignSourceVisibilityChanged_;

            // A default HandSelectionFactory is used when none is supplied. Selection is created
            // last so it receives a channel whose controls already exist.
            selectionFactory = selectionFactory ?? new HandSelectionFactory();
            Selection = selectionFactory.Create(this);
        }

        /// <summary>
        /// Deselection only raises SelectionChanged with the hand; the channel keeps no selection
        /// state itself.
        /// </summary>
        public void DeselectHand(InteractionHand hand)
        {
            if (SelectionChanged != null) SelectionChanged(hand);
        }

        public void Dispose()
        {
            ChannelName.Dispose();
            VuMeter.Dispose();
            Fader.Dispose();
            Mute.Dispose();
            Solo.Dispose();
            RoomPreset.Dispose();
            Position.Dispose();
            automationMode_.Dispose();

            DirectGain.Dispose();
            ReflectionGain.Dispose();
            ReverbGain.Dispose();

            if (foreignSourceVisibilityController_ != null)
                foreignSourceVisibilityController_.ForeignSourceVisibilityChanged -= onForeignSourceVisibilityChanged_;
        }
    }
}
