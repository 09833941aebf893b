namespace DraveFen.WifiWizard.Properties
{
    using System.Globalization;
    using System.Resources;

    internal sealed class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DraveFen.WifiWizard.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string IDS_COMMON_SCANNER_FAILED_RELAUNCH_SCAN_PROGRESS
        {
            get { return ResourceManager.GetString("IDS_COMMON_SCANNER_FAILED_RELAUNCH_SCAN_PROGRESS", Culture); }
        }

        internal static string IDS_COMMON_SCANNER_FAILED_SYSTEM_ACCESS_SCAN_DEVICE_PROGRESS
        {
            get { return ResourceManager.GetString("IDS_COMMON_SCANNER_FAILED_SYSTEM_ACCESS_SCAN_DEVICE_PROGRESS", Culture); }
        }
    }
}
