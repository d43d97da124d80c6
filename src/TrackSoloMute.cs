/*
 * Turns solo and mute requests into events carrying the opposite of each button's current state,
 * without changing the buttons. The Set methods update button state separately.
 */
using System;

namespace TorlaNor
{
	public class TrackSoloMute: ITrackSoloMute
	{
		public TrackSoloMute(IButtonController soloToggle, IButtonController muteToggle)
		{
			soloToggle_ = soloToggle;
			muteToggle_ = muteToggle;
		}

		public event Action<bool> ToggledSolo;
		public event Action<bool> ToggledMute;

		public void ToggleMute()
		{
			// The null-conditional invoke makes a toggle with no subscribers do nothing.
			ToggledMute?.Invoke(!muteToggle_.IsToggled());
		}

		public void SetMuteToggle(bool isMuted)
		{
			muteToggle_.SetToggleState(isMuted);
		}
		
		public void ToggleSolo()
		{
			ToggledSolo?.Invoke(!soloToggle_.IsToggled());
		}

		public void SetSoloToggle(bool isSolo)
		{
			soloToggle_.SetToggleState(isSolo);
		}
		
		private readonly IButtonController soloToggle_;
		private readonly IButtonController muteToggle_;
	}
}
