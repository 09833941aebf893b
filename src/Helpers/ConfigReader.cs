namespace Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Configured values, read once from WifiWizard.settings beside the program: one
    /// "id=value" a line, "#" starts a comment.
    /// </summary>
    internal static class ConfigReader
    {
        private static readonly Lazy<Dictionary<int, string>> values = new Lazy<Dictionary<int, string>>(Load);

        internal static int GetInt(int id)
        {
            return int.Parse(Get(id), CultureInfo.InvariantCulture);
        }

        internal static float GetFloat(int id)
        {
            return float.Parse(Get(id), CultureInfo.InvariantCulture);
        }

        private static string Get(int id)
        {
            string value;
            if (!values.Value.TryGetValue(id, out value))
            {
                throw new KeyNotFoundException("WifiWizard.settings has no value " + id);
            }
            return value;
        }

        private static Dictionary<int, string> Load()
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WifiWizard.settings");
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Split('#')[0];
                int separator = text.IndexOf('=');
                if (separator > 0)
                {
                    result[int.Parse(text.Substring(0, separator).Trim(), CultureInfo.InvariantCulture)] = text.Substring(separator + 1).Trim();
                }
            }
            return result;
        }
    }
}
