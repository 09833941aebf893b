namespace Helpers
{
    using System;
    using System.Security.Cryptography;

    internal static class PlatformInfo
    {
        /// <summary>True on Windows, where the platform's own report setting applies.</summary>
        internal static bool IsAvailable()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }
    }

    internal static class CryptoHelper
    {
        /// <summary>32 bytes derived from a configured value (SHA-256 of its bytes).</summary>
        internal static byte[] GetBytes(int value)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(BitConverter.GetBytes(value));
            }
        }
    }
}
