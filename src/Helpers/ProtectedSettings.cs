/*
 * Holds a network name, passphrase and domain, which start empty, plus key bytes, IV bytes, an
 * iteration count and a salt flag read from configuration when the object is built. All fields are
 * internal and writable.
 */
namespace Helpers
{
    internal sealed class ProtectedSettings
    {
        internal string networkName;
        internal string passphrase;
        internal string domain;
        internal byte[] keyBytes;
        internal byte[] ivBytes;
        internal int iterations;
        internal bool useSalt;

        internal ProtectedSettings()
        {
            networkName = string.Empty;
            passphrase = string.Empty;
            domain = string.Empty;
            keyBytes = CryptoHelper.GetBytes(ConfigReader.GetInt(13316));
            ivBytes = CryptoHelper.GetBytes(ConfigReader.GetInt(13320));
            iterations = ConfigReader.GetInt(13324);
            useSalt = ConfigReader.GetInt(13328) != 0;
        }
    }
}
