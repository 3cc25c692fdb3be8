using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Google.Play.Games.PcDeveloper.Tool.Configs
{
    public class RegistryLocation
    {
        [XmlElement("key-name")]
        public CDataString KeyNameCData
        {
            // Serialization writes the normalized key, so a stored KeyName of
            // "HKLM\SOFTWARE\WOW6432Node\Foo" is written as "SOFTWARE\Foo", while KeyName itself
            // keeps its original text.
            get => new CDataString(NormalizeRegistryKey(KeyName));
            // A missing or null element deserializes to an empty string rather than null.
            set => KeyName = value?.Value ?? string.Empty;
        }

        [XmlElement("value-name")]
        public CDataString ValueNameCData
        {
            get => new CDataString(ValueName);
            set => ValueName = value?.Value ?? string.Empty;
        }

        [XmlIgnore]
        public string KeyName = string.Empty;

        [XmlIgnore]
        public string ValueName { get; set; } = string.Empty;

        private static string NormalizeRegistryKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                // Null, empty or whitespace-only keys are returned unchanged.
                return key;
            }

            List<string> parts = key.Split('\\').ToList();

            // Strip out WOW6432Node (e.g. HKLM\SOFTWARE\WOW6432Node\...)
            if (parts.Count >= 3 && parts[2].Equals("WOW6432Node", StringComparison.OrdinalIgnoreCase))
            {
                // Only the third segment is checked, so the node is removed only when a hive and
                // one folder precede it.
                parts.RemoveAt(2);
            }

            // Rejoining before the prefix check lets the hive be stripped from the already
            // shortened key.
            key = string.Join("\\", parts);

            // Strip out the root hive prefix (HKEY_LOCAL_MACHINE\, HKLM\ etc.)
            string[] prefixes = [
                "HKEY_LOCAL_MACHINE\\", "HKLM\\",
                "HKEY_CURRENT_USER\\", "HKCU\\",
                "HKEY_CLASSES_ROOT\\", "HKCR\\",
                "HKEY_USERS\\", "HKU\\",
                "HKEY_CURRENT_CONFIG\\", "HKCC\\"
            ];

            foreach (string prefix in prefixes)
            {
                if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    key = key.Substring(prefix.Length);
                    // Only the first matching hive prefix is removed.
                    break;
                }
            }

            return key;
        }
    }
}
