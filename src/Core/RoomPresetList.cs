/*
 * Static lookup from room preset number to display name, keyed 1 to 48 with no entry for 0.
 */
using System;
using System.Collections.Generic;

namespace TorlaNor.Core
{
    public class RoomPresetList
    {

        /// <summary>
        /// Keys are the numeric ids that RoomPreset carries as PresetId, and RoomPreset treats 0 as
        /// unsupported, which matches the missing 0 key. An id outside 1 to 48 has no entry here,
        /// so the dictionary indexer throws KeyNotFoundException for it.
        /// </summary>
        static readonly Dictionary<int, string> roomPresetDict_ = new Dictionary<int, string>()
        {
            { 1, "Direct Signal" },
            { 2, "Reflections Only" },
            { 3, "Concert Hall 1" },
            { 4, "Concert Hall 2" },
            { 5, "Large Rec. Hall" },
            { 6, "Med. Rec. Hall" },
            { 7, "Kings Hall" },
            { 8, "Cathedral" },
            { 9, "Church" },
            { 10, "Chapel" },
            { 11, "Large Room" },
            { 12, "Medium Room" },
            { 13, "Small Room" },
            { 14, "Office 1" },
            { 15, "Office 2" },
            { 16, "Small Studio" },
            { 17, "Med. Conference Hall" },
            { 18, "Cellar" },
            { 19, "Empty Room" },
            { 20, "Small Livingroom" },
            { 21, "Staircase" },
            { 22, "Corridor" },
            { 23, "Bathroom" },
            { 24, "Restroom" },
            { 25, "Car 1" },
            { 26, "Car 2" },
            { 27, "Booth" },
            { 28, "Cinema" },
            { 29, "Warehouse" },
            { 30, "Outdoor Street" },
            { 31, "Outdoor Alley" },
            { 32, "Studio Room" },
            { 33, "Live Stage" },
            { 34, "Live Arena" },

            { 35, "Heavy Ambience" },
            { 36, "Plate Ambience" },
            { 37, "Medium Ambience" },
            { 38, "Small Ambience" },

            { 39, "Vocal Hall 1" },
            { 40, "Vocal Hall 2" },
            { 41, "Vocal Plate" },
            { 42, "Drum Room 1" },
            { 43, "Drum Room 2" },
            { 44, "Perc. Plate" },
            { 45, "Perc. Ambience" },
            { 46, "Acoustic Hall" },
            { 47, "String Hall" },
            { 48, "String Plate" }
        };

        public static Dictionary<int,string> Get()
        {
            // Returns the same static dictionary on every call rather than a copy, so any change a
            // caller makes is visible to every later caller.
            return roomPresetDict_;
        }

    }
}
