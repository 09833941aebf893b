namespace Helpers
{
    using System;
    using System.Security.Cryptography;
    using DraveFen.SDK.DraveFenIO;
    using DraveFen.WifiWizard;

    internal static class StringEqualityHelper
    {
        internal static bool AreEqual(string first, string second)
        {
            return string.Equals(first, second, StringComparison.Ordinal);
        }
    }

    internal static class NetworkMatcher
    {
        internal static bool AreDifferent(string first, string second)
        {
            return !StringEqualityHelper.AreEqual(first, second);
        }
    }

    internal static class StringJoiner
    {
        internal static string Join(string first, string second)
        {
            return string.Concat(first, second);
        }
    }

    internal static class StringArrayFactory
    {
        internal static string[] Create(int length)
        {
            return new string[length];
        }
    }

    internal static class ArrayUtils
    {
        internal static int Length(string[] array)
        {
            return array.Length;
        }
    }

    internal static class ArrayLengthHelper
    {
        internal static int Length(DeviceInfo[] array)
        {
            return array == null ? 0 : array.Length;
        }
    }

    internal static class ArrayCounter
    {
        /// <summary>Counts the handles that are still present; unplugged devices leave nulls.</summary>
        internal static int Count(DraveFenHandle[] handles)
        {
            int count = 0;
            foreach (DraveFenHandle handle in handles)
            {
                if (handle != null)
                {
                    count++;
                }
            }
            return count;
        }
    }

    internal static class TimerDefaults
    {
        internal static readonly System.Threading.Timer None = null;
    }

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
