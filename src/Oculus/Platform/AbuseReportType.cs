/*
 * Enumerates the kinds of abuse report. Each member carries a Description attribute with its
 * uppercase text name.
 */
namespace Oculus.Platform
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.InteropServices;
    using global::Oculus.Platform.Models;

    public enum AbuseReportType
    {
        [Description("UNKNOWN")] Unknown,
        [Description("OBJECT")] Object,
        [Description("USER")] User,
    }
}
