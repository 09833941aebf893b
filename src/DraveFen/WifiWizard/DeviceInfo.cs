namespace DraveFen.WifiWizard
{
    using DraveFen.SDK.DraveFenIO;

    /// <summary>
    /// A detected device: its serial, type, memory image and check result. The memory map gives
    /// each setting as { address, length }.
    /// </summary>
    internal sealed class DeviceInfo
    {
        internal readonly int[] WIFI_TX_POWER = { 0, 1 };
        internal readonly int[] WIFI_SSID = { 1, 32 };
        internal readonly int[] WIFI_PASSPHRASE = { 33, 64 };

        internal string SerialNumber;
        internal string Description;
        internal bool IsInterface;
        internal int[] Memory;
        internal AppConstants.DeviceEntry Result;
        /// <summary>0 until the settings have been written to the device.</summary>
        internal int State;

        internal DeviceInfo(DraveFenHandle handle)
        {
            SerialNumber = handle.SerialNumber;
            Description = handle.Description;
            IsInterface = handle.IsInterface;
            Memory = handle.ReadMemory();
            Result = AppConstants.DeviceEntry.Ongoing;
        }
    }
}
