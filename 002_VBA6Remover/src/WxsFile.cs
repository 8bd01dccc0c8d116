/*
 * Turns markup text into registry records. Parse finds self-closing tags whose name contains
 * "Registry", and ParseAttributes reads their Key, Root and Name attributes. The records are added
 * to this list in source order. Tags without a Key are skipped. A Key with no Root, or a Root
 * other than HKCR or HKLM, throws and aborts construction.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace VBA6Remover
{
    internal class WxsFile : List<RegistryRecord>
    {
        /// <summary>
        /// Only self-closing tags match: &lt;RegistryValue Root="HKLM" Key="A" Name="V" /&gt; gives
        /// group 1 Root="HKLM" Key="A" Name="V". A tag ending in a plain "&gt;" is not matched.
        /// </summary>
        private const string RegistryTagRegex = "<\\w*Registry\\w*\\s([^>]+)/>";
        /// <summary>
        /// Values must be double-quoted and non-empty; the first occurrence in the tag wins.
        /// </summary>
        private const string AttributeRegexTemplate = "{0}=\"([^\"]+)\"";
        private const string KeyAttribute = "Key";
        private const string RootAttribute = "Root";
        /// <summary>
        /// When this attribute is absent, the record targets the whole key.
        /// </summary>
        private const string ValueAttribute = "Name";

        public WxsFile(string content)
        {
            Parse(content);
        }

        private void Parse(string content)
        {
            Clear();

            // NextMatch continues after the previous tag, so each tag is read once.
            for (Match match = Regex.Match(content, RegistryTagRegex); match.Success; match = match.NextMatch())
            {
                RegistryRecord record = ParseAttributes(match.Groups[1].Value);
                if (record != null)
                {
                    Add(record);
                }
            }
        }

        private RegistryRecord ParseAttributes(string attributes)
        {
            RegistryRecord record = null;
            string key = GetAttribute(attributes, KeyAttribute);
            // Registry tags without a Key produce no record and are ignored.
            if (!string.IsNullOrEmpty(key))
            {
                string hive = GetAttribute(attributes, RootAttribute);
                if (string.IsNullOrEmpty(hive))
                {
                    // all other registry tags are probably invalid
                    throw new InvalidDataException(string.Format("Unexpected XML node format \"{0}\".", attributes));
                }
                
                // Null when Name is missing, which makes Delete remove the key tree.
                string value = GetAttribute(attributes, ValueAttribute);

                record = new RegistryRecord(ParseHive(hive), key, value);
            }
            return record;
        }

        private string GetAttribute(string text, string attribute)
        {
            string value = null;
            Match match = Regex.Match(text, string.Format(AttributeRegexTemplate, attribute));
            if (match.Success)
            {
                value = match.Groups[1].Value;
            }
            return value;
        }

        private RegistryHive ParseHive(string hive)
        {
            // Only the short forms are accepted; for example, "HKEY_LOCAL_MACHINE" throws.
            switch (hive)
            {
                case "HKCR":
                    return RegistryHive.ClassesRoot;

                case "HKLM":
                    return RegistryHive.LocalMachine;

                default:
                    // there are others available but not used
                    throw new System.NotSupportedException(
                        string.Format("Unknown registry hive name \"{0}\".", hive));
            }
        }
    }
}
