/*
 * Enumerates the kinds of achievement: unknown, simple, bitfield and count. Each member carries a
 * Description attribute with its uppercase text name.
 */
namespace Oculus.Platform
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.InteropServices;
    using global::Oculus.Platform.Models;

    // Achievements
    public enum AchievementType
    {
        [Description("UNKNOWN")] Unknown,
        [Description("SIMPLE")] Simple,
        [Description("BITFIELD")] Bitfield,
        [Description("COUNT")] Count,
    }
}
