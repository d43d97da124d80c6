/*
 * Converts between seconds and timecode strings of hours, minutes, seconds and a last field. Each
 * of the three methods keeps its own one-entry cache in static fields and returns the stored
 * result when called again with the same input, so repeated calls with an unchanged time skip the
 * formatting. Because the class is static, the caches are shared by all callers.
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    public static class TimecodeFormatter
    {
        private static string lastHH_MM_SS_FF = "00:00:00:00";
        private static string lastHH_MM_SS_FRAMES = "00:00:00:00";
        private static string lastInputToSeconds = "00:00:00:00";
        /// <summary>
        /// Defaults to 0, which matches the starting cached text, so formatting 0 seconds first
        /// returns "00:00:00:00" from the cache.
        /// </summary>
        private static float lastInputHH_MM_SS_FF;
        private static float lastInputHH_MM_SS_FRAMES;
        private static float lastInputHH_MM_SS_FRAMES_FPS;
        private static float lastToSeconds = 0f;
        private static float lastInputToSecondsFPS;

        public static string FormatToHH_MM_SS_FF(float _timecodeInSeconds)
        {
            if (lastInputHH_MM_SS_FF == _timecodeInSeconds)
            {
                return lastHH_MM_SS_FF;
            }

            // Example: 3725.5 seconds gives 01:02:05:50, where the last field is hundredths of a
            // second rather than frames. The time is rounded to hundredths first, so a fraction of
            // 0.995 or more carries into the seconds.
            float rounded = Mathf.Round(_timecodeInSeconds * 100) / 100;
            int hours = (int)(rounded / 3600);
            // Minutes are the whole minutes within the hour and seconds the whole seconds within
            // the minute, both truncated by the int casts.
            int minutes = (int)(rounded % 3600 / 60);
            int seconds = (int)(rounded % 3600 % 60);
            // Rounded rather than truncated, so hundredths that fall just below a whole value
            // after the float scaling still give that value.
            int frames = Mathf.RoundToInt(rounded % 1 * 100);
            string lastValue = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, frames);
            lastHH_MM_SS_FF = lastValue;
            lastInputHH_MM_SS_FF = _timecodeInSeconds;
            return lastValue;
        }

        public static string FormatToHH_MM_SS_FRAMES(float _timecodeInSeconds, float _fps)
        {
            _timecodeInSeconds += (1 / 120f); // Prevent rounding errors in converting to frames.
            // Negative times after the offset clamp to zero, so -5 seconds gives 00:00:00:00.
            if (_timecodeInSeconds < 0)
            {
                _timecodeInSeconds = 0;
            }

            // The cache compares both the offset time and the frame rate; changing either one
            // recomputes.
            if (lastInputHH_MM_SS_FRAMES == _timecodeInSeconds && lastInputHH_MM_SS_FRAMES_FPS == _fps)
            {
                return lastHH_MM_SS_FRAMES;
            }

            int hours = (int)(_timecodeInSeconds / 3600);
            int minutes = (int)(_timecodeInSeconds % 3600 / 60);
            int seconds = (int)(_timecodeInSeconds % 3600 % 60);
            // Frames are the fraction of a second times the rate, floored. For example, 10.5
            // seconds at 25 fps becomes 10.508 after the offset, giving 00:00:10:12.
            int frames = (int)Mathf.Floor((_timecodeInSeconds % 1) * _fps);
            string lastValue = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, frames);
            lastHH_MM_SS_FRAMES = lastValue;
            lastInputHH_MM_SS_FRAMES = _timecodeInSeconds;
            lastInputHH_MM_SS_FRAMES_FPS = _fps;
            return lastValue;
        }

        // Will return time in seconds
        public static bool FormatHH_MM_SS_FRAMES_ToSeconds(string _timecodeStr, float _fps, out float _timecodeInSeconds)
        {
            if (lastInputToSeconds.Equals(_timecodeStr) && lastInputToSecondsFPS == _fps)
            {
                _timecodeInSeconds = lastToSeconds;
                return true;
            }

            // Fields are read from the right: two parts are seconds and frames, three add minutes,
            // and four add hours. One part or more than four is rejected.
            string[] timecodeSplit = _timecodeStr.Split(':');
            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            int frames = 0;
            // The output is zero on every false return.
            _timecodeInSeconds = 0;

            if (timecodeSplit.Length > 4)
            {
                return false;
            }

            if (timecodeSplit.Length > 3)
            {
                bool isValidHours = int.TryParse(timecodeSplit[0], out hours);
                if (!isValidHours)
                {
                    return false;
                }
            }

            if (timecodeSplit.Length > 2)
            {
                bool isValidMinutes = int.TryParse(timecodeSplit[timecodeSplit.Length - 3], out minutes);
                if (!isValidMinutes)
                {
                    return false;
                }
            }

            if (timecodeSplit.Length > 1)
            {
                bool isValidSeconds = int.TryParse(timecodeSplit[timecodeSplit.Length - 2], out seconds);
                if (!isValidSeconds)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            if (timecodeSplit.Length > 0)
            {
                bool isValidFrames = int.TryParse(timecodeSplit[timecodeSplit.Length - 1], out frames);
                if (!isValidFrames)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Example: "01:02:03:12" at 24 fps gives 3600 + 120 + 3 + 0.5 = 3723.5 seconds.
            _timecodeInSeconds = (hours * 3600) + (minutes * 60) + seconds + (frames / _fps);
            lastInputToSeconds = _timecodeStr;
            lastInputToSecondsFPS = _fps;
            lastToSeconds = _timecodeInSeconds;
            return true;
        }
    }
}
