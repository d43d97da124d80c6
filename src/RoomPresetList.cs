/*
 * Presents a fixed catalogue of 48 room presets through a list behaviour. Each item's click
 * becomes a PresetSelected event carrying that item's id, and HighlightPreset controls which item
 * shows the active highlight. Open and Close run through wrappers from one FeedbackGuard, which
 * raise Opened and Closed around the behaviour's own open and close calls.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor
{
    public class RoomPresetList: IRoomPresetList
    {
        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check, even before
        /// anyone subscribes.
        /// </summary>
        public event Action Opened = () => { };
        public event Action Closed = () => { };
        public event Action<int> PresetSelected = (id) => { };

        public RoomPresetList(IRoomPresetListBehaviour behaviour)
        {
            behaviour_ = behaviour;

            // Both wrappers come from the same guard instance. Open and Close call only these
            // wrappers and never the behaviour directly.
            var feedback = new FeedbackGuard();

            open_ = feedback.Add(() =>
            {
                // Opened is raised before behaviour_.Open() is called. A handler that closes
                // lists, as SourceList does for every item including this one, therefore runs its
                // close before the open call.
                Opened();
                behaviour_.Open();
            });

            close_ = feedback.Add(() =>
            {
                // Closing reverses the opening order: the behaviour closes first and Closed is
                // raised afterwards.
                behaviour_.Close();
                Closed();
            });

            AddItems();
        }

        /// <summary>
        /// Ids run from 1 to 48 with no gaps. There are 13 presets in the left column (1 to 13), 18
        /// in the middle (14 to 31) and 17 in the right (32 to 48).
        /// </summary>
        private void AddItems()
        {
            AddItem("Direct Signal", 1, RoomPresetListColumn.Left);
            AddItem("Reflections Only", 2, RoomPresetListColumn.Left);
            AddItem("Concert Hall 1", 3, RoomPresetListColumn.Left);
            AddItem("Concert Hall 2", 4, RoomPresetListColumn.Left);
            AddItem("Large Rec. Hall", 5, RoomPresetListColumn.Left);
            AddItem("Med. Rec. Hall", 6, RoomPresetListColumn.Left);
            AddItem("Kings Hall", 7, RoomPresetListColumn.Left);
            AddItem("Cathedral", 8, RoomPresetListColumn.Left);
            AddItem("Church", 9, RoomPresetListColumn.Left);
            AddItem("Chapel", 10, RoomPresetListColumn.Left);
            AddItem("Large Room", 11, RoomPresetListColumn.Left);
            AddItem("Medium Room", 12, RoomPresetListColumn.Left);
            AddItem("Small Room", 13, RoomPresetListColumn.Left);
            AddItem("Office 1", 14, RoomPresetListColumn.Middle);
            AddItem("Office 2", 15, RoomPresetListColumn.Middle);
            AddItem("Small Studio", 16, RoomPresetListColumn.Middle);
            AddItem("Med. Conference Hall", 17, RoomPresetListColumn.Middle);
            AddItem("Cellar", 18, RoomPresetListColumn.Middle);
            AddItem("Empty Room", 19, RoomPresetListColumn.Middle);
            AddItem("Small Livingroom", 20, RoomPresetListColumn.Middle);
            AddItem("Staircase", 21, RoomPresetListColumn.Middle);
            AddItem("Corridor", 22, RoomPresetListColumn.Middle);
            AddItem("Bathroom", 23, RoomPresetListColumn.Middle);
            AddItem("Restroom", 24, RoomPresetListColumn.Middle);
            AddItem("Car 1", 25, RoomPresetListColumn.Middle);
            AddItem("Car 2", 26, RoomPresetListColumn.Middle);
            AddItem("Booth", 27, RoomPresetListColumn.Middle);
            AddItem("Cinema", 28, RoomPresetListColumn.Middle);
            AddItem("Warehouse", 29, RoomPresetListColumn.Middle);
            AddItem("Outdoor Street", 30, RoomPresetListColumn.Middle);
            AddItem("Outdoor Alley", 31, RoomPresetListColumn.Middle);
            AddItem("Studio Room", 32, RoomPresetListColumn.Right);
            AddItem("Live Stage", 33, RoomPresetListColumn.Right);
            AddItem("Live Arena", 34, RoomPresetListColumn.Right);
            AddItem("Heavy Ambience", 35, RoomPresetListColumn.Right);
            AddItem("Plate Ambience", 36, RoomPresetListColumn.Right);
            AddItem("Medium Ambience", 37, RoomPresetListColumn.Right);
            AddItem("Small Ambience", 38, RoomPresetListColumn.Right);
            AddItem("Vocal Hall 1", 39, RoomPresetListColumn.Right);
            AddItem("Vocal Hall 2", 40, RoomPresetListColumn.Right);
            AddItem("Vocal Plate", 41, RoomPresetListColumn.Right);
            AddItem("Drum Room 1", 42, RoomPresetListColumn.Right);
            AddItem("Drum Room 2", 43, RoomPresetListColumn.Right);
            AddItem("Perc. Plate", 44, RoomPresetListColumn.Right);
            AddItem("Perc. Ambience", 45, RoomPresetListColumn.Right);
            AddItem("Acoustic Hall", 46, RoomPresetListColumn.Right);
            AddItem("String Hall", 47, RoomPresetListColumn.Right);
            AddItem("String Plate", 48, RoomPresetListColumn.Right);
        }

        /// <summary>
        /// The click handler captures presetId, so clicking the Cellar item raises
        /// PresetSelected(18). items_ keeps each id beside its item for HighlightPreset.
        /// </summary>
        private void AddItem(string presetName, int presetId, RoomPresetListColumn column)
        {
            var listItem = behaviour_.AddItem(column);

            listItem.PresetName = presetName;
            listItem.PresetSelected += () => PresetSelected(presetId);

            items_.Add(new KeyValuePair<int, IRoomPresetListItemBehaviour>(presetId, listItem));
        }

        /// <summary>
        /// Reads the behaviour's state rather than a local flag.
        /// </summary>
        public bool IsActive => behaviour_.IsActive;
        public void Open() => open_();
        public void Close() => close_();

        /// <summary>
        /// Sets the highlight on every item: on for the matching id and off for all others. An id
        /// outside 1 to 48 therefore clears every highlight.
        /// </summary>
        public void HighlightPreset(int presetId)
        {
            foreach (var item in items_)
            {
                item.Value.ActiveHighlight = presetId == item.Key;
            }
        }

        private readonly IRoomPresetListBehaviour behaviour_;
        private readonly Action open_;
        private readonly Action close_;
        private readonly List<KeyValuePair<int, IRoomPresetListItemBehaviour>> items_ = new List<KeyValuePair<int, IRoomPresetListItemBehaviour>>();
    }
}
