using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a virtual channel.
    /// A virtual channel is the higher level representation of an audio
    /// channel within a DAW which provides access to various control features that 
    /// are essential for achieving a certain sound.
    /// </summary>
    public interface IVirtualChannel:IDisposable
    {
        IVirtualAutomationMode AutomationMode { get;}

        ISpatialPosition Position { get;}

        IVirtualVuMeter VuMeter { get; }

        IDawToggleControl Mute { get;}

        IDawToggleControl Solo { get;}

        IRoomPreset RoomPreset { get;}

        IFaderControl Fader { get;}
        IText ChannelName { get;}
        IVirtualParameter DirectGain { get;}
        IVirtualParameter ReflectionGain { get;}
        IVirtualParameter ReverbGain { get;}
        /// <summary>
        /// Solo state kept separate from the Solo control.
        /// </summary>
        bool TempSolo { get; set;}
        /// <summary>
        /// When false, the user cannot change visibility.
        /// </summary>
        bool IsVisibilityMutable { get;}
        bool IsVisibleFromUser { get;}
        /// <summary>
        /// IsVisibleFromUser is the user's own choice; IsVisible is the resulting state.
        /// </summary>
        bool IsVisible { get; set;}
        int Id { get;}

        /// <summary>
        /// The hand that currently selects this channel.
        /// </summary>
        IHandSelection Selection { get;}
        void DeselectHand(InteractionHand hand);

        event Action VisibilityChanged;

        event Action<InteractionHand> SelectionChanged;
    }
}
