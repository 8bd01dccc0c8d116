/*
 * Tests for VBA6Remover. WxsFile turns registry tags into records, RegistryCleaner deletes them
 * and reports progress, and a full run of the program under mono deletes seeded registry entries
 * and project files. Every test shares one registry kept under a random temporary folder. The
 * static field's initializer points Mono at that folder before any test first touches Registry, so
 * the order of tests does not matter for this setup. The program run also gets its own HOME inside
 * that folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using VBA6Remover;
using VBA6Remover.Properties;
using Xunit;

public class RemoverTests
{
    // Mono's registry lives in this folder, never in the machine's own; it must be set before the
    // registry is first used.
    private static readonly string TempFolder = SetUpRegistry();

    /// <summary>
    /// A random folder name gives each run an empty registry, so entries left by earlier runs
    /// cannot make deletions pass or fail.
    /// </summary>
    private static string SetUpRegistry()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
        return folder;
    }

    /// <summary>
    /// Only the two hives the tests seed are mapped; any other hive falls to LocalMachine.
    /// </summary>
    private static RegistryKey Root(RegistryHive hive) =>
        hive == RegistryHive.ClassesRoot ? Registry.ClassesRoot : Registry.LocalMachine;

    [Fact]
    public void WxsFileReadsTheRegistryTags()
    {
        // RegistryKey and RegistryValue tags each give a record, printed as hive\key, with ":
        // name" added for a value. RegistrySearch gives none. HKCR maps to ClassesRoot and HKLM to
        // LocalMachine.
        WxsFile records = new WxsFile(
            "<RegistryKey Root=\"HKCR\" Key=\"A\\B\" /><RegistryValue Root=\"HKLM\" Key=\"C\" Name=\"D\" Value=\"1\" />" +
            "<RegistrySearch Id=\"E\" Root=\"HKLM\" />");
        Assert.Equal(new[] { @"ClassesRoot\A\B", @"LocalMachine\C: D" }, records.Select(record => record.ToString()));

        // A tag without Root is rejected as bad data, while an unmapped root such as HKCU is
        // rejected as unsupported.
        Assert.Throws<InvalidDataException>(() => new WxsFile("<RegistryKey Key=\"A\" />"));
        Assert.Throws<NotSupportedException>(() => new WxsFile("<RegistryKey Root=\"HKCU\" Key=\"A\" />"));
    }

    [Fact]
    public void CleanerDeletesTreesAndValuesAndReportsFailures()
    {
        // A child key under Tree makes the cleaner delete a whole subtree, not just an empty key.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Cleaner\Tree\Child"))
        {
            key.SetValue("Value", "1");
        }
        // Two values let the test check that deleting one value keeps the key and the other value.
        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("Cleaner"))
        {
            key.SetValue("Value", "1");
            key.SetValue("Other", "1");
        }
        RegistryRecord missing = new RegistryRecord(RegistryHive.LocalMachine, @"SOFTWARE\Cleaner\Missing");
        List<Tuple<object, RegistryCleaner.ProgressEventArgs>> events = new List<Tuple<object, RegistryCleaner.ProgressEventArgs>>();
        RegistryCleaner cleaner = new RegistryCleaner();
        cleaner.Progress += (sender, e) => events.Add(Tuple.Create(sender, e));

        // The third record names a key that does not exist, so exactly one of the three operations
        // fails and Clean returns 1. Progress fires once per record, in order, with a 1-based
        // position out of 3. The sender is the record itself, and Exception is null on success and
        // set on failure.
        int failed = cleaner.Clean(new[] {
            new RegistryRecord(RegistryHive.LocalMachine, @"SOFTWARE\Cleaner\Tree"),
            new RegistryRecord(RegistryHive.ClassesRoot, "Cleaner", "Value"),
            missing });

        Assert.Equal(1, failed);
        Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Cleaner\Tree"));
        using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("Cleaner"))
        {
            Assert.Equal(new[] { "Other" }, key.GetValueNames());
        }
        Assert.Equal(new[] { "1/3", "2/3", "3/3" }, events.Select(e => e.Item2.Progress + "/" + e.Item2.Total));
        Assert.Null(events[1].Item2.Exception);
        Assert.Same(missing, events[2].Item1);
        Assert.NotNull(events[2].Item2.Exception);
    }

    [Fact]
    public void ProgramCleansTheRegistryAndTheProjectFiles()
    {
        // Keys and values that the shipped script names, then the program's three fixed records.
        Tuple<RegistryHive, string, string>[] seeded = {
            Tuple.Create(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\VBA\6.0", (string)null),
            Tuple.Create(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\VBA", "Vbe6DllPath"),
            Tuple.Create(RegistryHive.ClassesRoot, @"TypeLib\{000204EF-0000-0000-C000-000000000046}\6.0", (string)null),
            Tuple.Create(RegistryHive.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{74170BFD-A50C-46D9-8AF2-AF0A0CE017DD}", (string)null),
            Tuple.Create(RegistryHive.ClassesRoot, @"Installer\Products\DFB07147C05A9D64A82FFAA0C00E71DD", (string)null),
            Tuple.Create(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\Folders", "74170BFD-A50C-46D9-8AF2-AF0A0CE017DD") };
        // A null name marks a whole key. It is seeded with a Child subkey holding a value, so the
        // program must delete a non-empty tree. Other entries seed only the named value.
        foreach (Tuple<RegistryHive, string, string> entry in seeded)
        {
            using (RegistryKey key = Root(entry.Item1).CreateSubKey(entry.Item2 + (entry.Item3 == null ? @"\Child" : "")))
            {
                key.SetValue(entry.Item3 ?? "Value", "1");
            }
        }
        Type program = typeof(VBA6Remover.Program);
        // Reads the program's private constant by reflection; a const field has no instance value,
        // so GetRawConstantValue is used. Replacing "*" with " 1" builds a folder name that
        // matches the pattern, for example "*" becoming " 1".
        string pattern = (string)program.GetField("IntellicadFolderPattern", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
        string vbiFolder = Path.Combine(TempFolder, "home", pattern.Replace("*", " 1"), "VBA");
        Directory.CreateDirectory(vbiFolder);
        string vbiFile = Path.Combine(vbiFolder, "CommonProjects.vbi");
        File.WriteAllText(vbiFile, "");

        // Runs the built program as its own mono process. Its environment starts as a copy of this
        // one, so it inherits MONO_REGISTRY_PATH and uses the same temporary registry.
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + program.Assembly.Location + "\"")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
        };
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["HOME"] = Path.Combine(TempFolder, "home");
        string output;
        using (Process process = Process.Start(start))
        {
            // Feeds the program's console reads, then closes input so any further read sees the
            // end of the stream instead of waiting.
            process.StandardInput.Write("x\n\n");
            process.StandardInput.Close();
            // Reading all output before WaitForExit keeps the child from blocking on a full output
            // pipe.
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
        }

        foreach (string line in new[] { Resources.Program_Main_Title, "100% ", Resources.Program_Main_Done,
                                        string.Format(Resources.Program_Main_Failed_operations, 0),
                                        string.Format(Resources.Program_DeleteVbiFiles_File_deleted, "") })
        {
            Assert.Contains(line, output);
        }
        // The .vbi file under the fake HOME must be gone.
        Assert.False(File.Exists(vbiFile));
        foreach (Tuple<RegistryHive, string, string> entry in seeded)
        {
            using (RegistryKey key = Root(entry.Item1).OpenSubKey(entry.Item2))
            {
                // A key entry must no longer open. A value entry may leave its key in place, but
                // the value must be absent. The key path is the failure message.
                Assert.True(entry.Item3 == null ? key == null : key.GetValue(entry.Item3) == null, entry.Item2);
            }
        }
    }
}
