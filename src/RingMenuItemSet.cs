/*
 * Holds the five ring menu items in fixed fields. Callers can act on all of them at once, fetch
 * the center play/pause item, or route a trigger action to one item by its type.
 */
using System;

namespace TorlaNor
{
    // Group the menu items for using them together if needed
    public class RingMenuItemSet: IRingMenuItemSet
    {
        /// <summary>
        /// Parameter order matters, because the factory passes the top, right, bottom, left and
        /// center items in this sequence.
        /// </summary>
        public RingMenuItemSet(
            IRingMenuItem positionRingMenuItem,
            IRingMenuItem soloMuteRingMenuItem,
            IRingMenuItem levelMenuItem,
            IRingMenuItem automationMenuItem,
            IRingMenuItem playPauseMenuItem
        )
        {
            positionRingMenuItem_ = positionRingMenuItem;
            soloMuteRingMenuItem_ = soloMuteRingMenuItem;
            levelMenuItem_ = levelMenuItem;
            automationMenuItem_ = automationMenuItem;
            playPauseMenuItem_ = playPauseMenuItem;
        }

        /// <summary>
        /// Visits the items in a fixed order: position, solo/mute, level, automation, then
        /// play/pause. Any side effects of func happen in that order too.
        /// </summary>
        public void OnAllMenuItems(Action<IRingMenuItem> func)
        {
            func(positionRingMenuItem_);
            func(soloMuteRingMenuItem_);
            func(levelMenuItem_);
            func(automationMenuItem_);
            func(playPauseMenuItem_);
        }
        /// <summary>
        /// The layer uses this to change the center item's label at run time.
        /// </summary>
        public IRingMenuItem GetPlayPauseMenuItem()
        {
            return playPauseMenuItem_;
        }

        /// <summary>
        /// For a RingMenuItem, assigning again replaces the earlier action rather than adding to
        /// it. Unknown types fall through to default and change nothing.
        /// </summary>
        public void AssignItemTriggerAction(RingMenuItemType itemType, Action action)
        {
            switch (itemType)
            {
                case RingMenuItemType.Position:
                {
                    positionRingMenuItem_.AssignTriggerAction(action);
                    break;
                }
                case RingMenuItemType.SoloMute:
                {
                    soloMuteRingMenuItem_.AssignTriggerAction(action);
                    break;
                }
                case RingMenuItemType.Level:
                {
                    levelMenuItem_.AssignTriggerAction(action);
                    break;
                }
                case RingMenuItemType.Automation:
                {
                    automationMenuItem_.AssignTriggerAction(action);
                    break;
                }
                case RingMenuItemType.PlayPause:
                {
                    playPauseMenuItem_.AssignTriggerAction(action);
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        private readonly IRingMenuItem positionRingMenuItem_;
        private readonly IRingMenuItem soloMuteRingMenuItem_;
        private readonly IRingMenuItem levelMenuItem_;
        private readonly IRingMenuItem automationMenuItem_;
        private readonly IRingMenuItem playPauseMenuItem_;
    }
}
