using System;
using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// The version of this client, from the application's version setting.
    /// </summary>
    public static class ClientVersion
    {
        public static string CurrentString { get { return Application.version; } }

        public static Version Current { get { return new Version(CurrentString); } }

        /// <summary>
        /// The version with the platform and build flavour, for display.
        /// </summary>
        public static string CurrentVerbose
        {
            get
            {
#if RELEASE
                const string flavour = "Release";
#else
                const string flavour = "Development";
#endif
                return CurrentString + " (" + Application.platform + " " + flavour + ")";
            }
        }
    }
}
