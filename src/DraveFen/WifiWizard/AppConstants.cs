/*
 * Fixed values for the wizard: the launch and connection modes, link targets, the default network
 * name and device password, the passphrase box's placeholder text, and the states a device passes
 * through during the check and the configuration run.
 */
namespace DraveFen.WifiWizard
{
    internal enum LaunchMode
    {
        Normal = 0,
        Service = 1,
        Diagnostic = 2
    }

    internal static class AppConstants
    {
        internal const string ProductUrl = "https://www.dravefen.com/";
        internal const string DownloadUrl = "https://www.dravefen.com/downloads";
        internal const string ManualUrl = "https://www.dravefen.com/manuals/wifi-wizard";
        internal const string HelpUrl = "https://www.dravefen.com/support/wifi-wizard";
        internal const string DefaultSsid = "DraveFen";
        /// <summary>
        /// PreparePasswordPage uses this when the first connected device reports no password.
        /// </summary>
        internal const string DefaultPassword = "0000";
        internal const string PassphraseHint = "Passphrase";

        internal enum ConnectionMode
        {
            Wifi = 0,
            Ethernet = 1,
            Advanced = 2
        }

        /// <summary>A device's state in the check and the configuration run.</summary>
        internal enum DeviceEntry
        {
            Undetermined = 0,
            Verified = 1,
            Failed = 2,
            Ongoing = 3,
            Unregistered = 4,
            Blocked = 5,
            /// <summary>
            /// Mainform casts configured integers to this enum, so the numeric values, including
            /// the 8 here, have to stay as they are.
            /// </summary>
            Completed = 8
        }
    }
}
