/*
 * Describes either a whole registry key (no value name) or one named value inside a key, under one
 * of two supported hives, and deletes it from the live registry. GetRoot maps the hive to its base
 * key. Delete chooses tree or value removal by whether a value name was given. ToString gives the
 * text printed on failure.
 */
using System.IO;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace VBA6Remover
{
    internal class RegistryRecord
    {
        private readonly RegistryHive _hive;
        private readonly string _path;
        private readonly string _value;

        public RegistryRecord(RegistryHive hive, string path, string value = null)
        {
            _hive = hive;
            _path = path;
            _value = value;
        }

        public void Delete()
        {
            RegistryKey root = GetRoot();

            if (_value == null)
            {
                // Top key cannot be deleted with its value at once
                string parentPath = Path.GetDirectoryName(_path);
                // The path splits at its last backslash, so "A\B\C" gives parent "A\B" and child
                // "C".
                string childPath = Path.GetFileName(_path);
                if (parentPath != null && childPath != null)
                {
                    using RegistryKey parent = root.OpenSubKey(parentPath, true);
                    if (parent != null)
                    {
                        // Removes the child and all its descendants; it throws if the child is
                        // absent, which Clean counts as a failure. Only a missing parent is
                        // skipped quietly.
                        parent.DeleteSubKeyTree(childPath);
                    }
                }
            }
            else
            {
                using RegistryKey key = root.OpenSubKey(_path, RegistryKeyPermissionCheck.ReadWriteSubTree,
                    RegistryRights.SetValue);
                // A missing key returns null and ends quietly. The SetValue right is the one that
                // value deletion needs.
                if (key != null)
                {
                    // Throws if the named value is absent, and Clean counts that as a failure.
                    key.DeleteValue(_value);
                }
            }
        }

        private RegistryKey GetRoot()
        {
            switch (_hive)
            {
                case RegistryHive.ClassesRoot:
                    return Registry.ClassesRoot;

                case RegistryHive.LocalMachine:
                    return Registry.LocalMachine;

                // Any other hive throws, so such a record fails inside Clean instead of being
                // skipped.
                default:
                    // there are others available but not used
                    throw new System.NotSupportedException(
                        string.Format("Unknown registry hive name \"{0}\".", _hive));
            }
        }

        public override string ToString()
        {
            // For example, LocalMachine with path "A\B" and value "V" gives "LocalMachine\A\B: V".
            return $@"{_hive}\{_path}{(_value == null ? string.Empty : $@": {_value}")}";
        }
    }
}
