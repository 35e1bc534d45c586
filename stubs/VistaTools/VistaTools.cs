// Stand-in for the outside onlyconnect.VistaTools helper (Windows user account control queries).
// Only the members that the loader calls; the answers come from the running system.
using System;
using System.Security.Principal;

namespace onlyconnect
{
    public enum TOKEN_ELEVATION_TYPE
    {
        TokenElevationTypeDefault = 1,
        TokenElevationTypeFull,
        TokenElevationTypeLimited
    }

    public static class VistaTools
    {
        /// <summary>
        /// True on Windows Vista or later (Windows NT 6 and up).
        /// </summary>
        public static bool IsReallyVista()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        /// <summary>
        /// True when the current user runs in the administrators' role.
        /// </summary>
        public static bool IsElevated()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// No user account control before Vista: the default type; on Vista, full when elevated,
        /// limited otherwise.
        /// </summary>
        public static TOKEN_ELEVATION_TYPE GetElevationType()
        {
            if (!IsReallyVista())
                return TOKEN_ELEVATION_TYPE.TokenElevationTypeDefault;
            return IsElevated() ? TOKEN_ELEVATION_TYPE.TokenElevationTypeFull : TOKEN_ELEVATION_TYPE.TokenElevationTypeLimited;
        }
    }
}
