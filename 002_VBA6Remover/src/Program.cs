/*
 * Removes leftover registry entries and per-user project files. It prints a banner and waits for a
 * key press. It then parses the embedded VBA resource into registry records through WxsFile and
 * deletes them with a RegistryCleaner. Next it deletes the fixed RegistryRecords list, and last it
 * deletes the .vbi file under each matching folder in the user's documents. Both registry passes
 * report each record to CleanerProgress and print their own failure count. An exception outside
 * the per-item handling skips the remaining steps and is printed.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using VBA6Remover.Properties;

namespace VBA6Remover
{
    internal static class Program
    {
        /// <summary>
        /// Deleted in the second pass, after the parsed script. The third entry names a value
        /// inside its key, so only that value goes; the first two remove whole key trees.
        /// </summary>
        private static readonly RegistryRecord[] RegistryRecords =
        {
            new RegistryRecord(RegistryHive.LocalMachine,
                @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{74170BFD-A50C-46D9-8AF2-AF0A0CE017DD}"),
            new RegistryRecord(RegistryHive.ClassesRoot, @"Installer\Products\DFB07147C05A9D64A82FFAA0C00E71DD"),
            new RegistryRecord(RegistryHive.LocalMachine,
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\Folders",
                @"74170BFD-A50C-46D9-8AF2-AF0A0CE017DD")
        };

        /// <summary>
        /// Wildcard matched against the names of the direct subfolders of the documents folder.
        /// </summary>
        private const string IntellicadFolderPattern = "IntelliCAD*";
        /// <summary>
        /// Joined onto each matched folder, so a folder F yields F\VBA\CommonProjects.vbi.
        /// </summary>
        private const string VbiFilePath = @"VBA\CommonProjects.vbi";

        private static void Main()
        {
            try
            {
                Console.WriteLine(Resources.Program_Main_Title);
                Console.WriteLine(Resources.Program_Main_Copyright);
                Console.WriteLine(Resources.Program_Main_Author);
                Console.WriteLine(string.Empty);

                Console.WriteLine(Resources.Program_Main_It_is_adviced_to_uninstall_IntelliCAD_and_create_a_restore_point_first__Press_any_button_to_continue);
                // Blocks until a key is pressed, so nothing changes before the user confirms.
                Console.ReadKey();
                Console.WriteLine(string.Empty);

                Console.WriteLine(Resources.Program_Main_Initialization);
                // Parsing finishes before any deletion, so a malformed script (unsupported hive,
                // or a Key without a Root) throws here with nothing removed yet.
                WxsFile cleaningScript = new WxsFile(Resources.VBA);

                Console.WriteLine(Resources.Program_Main_Clean);
                Console.WriteLine(string.Empty);

                RegistryCleaner cleaner = new RegistryCleaner();
                // Subscribed before Clean runs; progress raised with no subscriber is dropped.
                cleaner.Progress += CleanerProgress;
                // Counts only records whose deletion threw; a record whose key or parent key is
                // absent is skipped without counting.
                int failedOperations = cleaner.Clean(cleaningScript);
                Console.WriteLine(Resources.Program_Main_Failed_operations, failedOperations);

                // Same cleaner and handler reused; progress numbering restarts at 1 for this list.
                failedOperations = cleaner.Clean(RegistryRecords);
                Console.WriteLine(Resources.Program_Main_Failed_operations, failedOperations);

                DeleteVbiFiles();

                Console.WriteLine(Resources.Program_Main_Done);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            
            // Waits for input on both the success and failure paths, so the output stays visible.
            Console.Read();
        }

        /// <summary>
        /// Each file is handled separately, so one failure is printed and the loop continues.
        /// File.Delete raises no error for a missing file, so that case prints the deleted message;
        /// a missing VBA subfolder throws and prints the failure message.
        /// </summary>
        private static void DeleteVbiFiles()
        {
            string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Throws if the documents folder cannot be listed; Main's catch handles that.
            string[] icadFolders = Directory.GetDirectories(personalFolder, IntellicadFolderPattern);

            foreach (string vbiFile in icadFolders.Select(icadFolder => Path.Combine(icadFolder, VbiFilePath)))
            {
                try
                {
                    File.Delete(vbiFile);
                    Console.WriteLine(Resources.Program_DeleteVbiFiles_File_deleted, vbiFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(Resources.Program_DeleteVbiFiles_Cannot_delete_file, vbiFile, ex.Message);
                }
            }
        }

        private static void CleanerProgress(object sender, RegistryCleaner.ProgressEventArgs e)
        {
            // Integer percent: record 1 of 3 gives 1*100/3 = 33, and the last record gives 100.
            // Total is at least 1 whenever this is raised.
            Console.Write(Resources.Program_CleanerProgress_Percent, e.Progress * 100 / e.Total);
            if (e.Exception != null)
            {
                // OnProgress passes the record as sender; the cast guards against any other
                // sender.
                RegistryRecord record = sender as RegistryRecord;
                if (record != null)
                {
                    Console.WriteLine(Resources.Program_CleanerProgress_removal_failed, record);
                }
                Console.WriteLine(e.Exception.Message);
            }
        }
    }
}
