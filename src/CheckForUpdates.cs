/*
 * Checks for updates in two stages after a connectivity probe: first the separate updater program,
 * then the app itself. Each stage downloads a remote version file and compares its first-line
 * integer with a locally stored one. A missing or different updater version makes Updater_Update
 * replace the updater's files from a downloaded zip. A different app version then launches the
 * refreshed updater and exits the app.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using System.Configuration;

namespace ToolS
{
    class CheckForUpdates
    {
        public WebClient client = new WebClient();
        private Check_Internet_Access net_check = new Check_Internet_Access();

        private string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS" + "\\" + "App";
        private string updaterFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater";
        private string updaterFolderData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater\\Data";
        private string appFolderData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS\\Data";

        /// <summary>
        /// Does nothing unless the probe succeeds within 3000 ms. Versions are compared by
        /// inequality, so a lower remote number also triggers an update.
        /// </summary>
        public static void CheckForUpdates_Method()
        {
            WebClient client = new WebClient();
            Check_Internet_Access net_check = new Check_Internet_Access();

            string UpdaterFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater";
            string UpdaterFolderData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater\\Data";
            string AppFolderData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS\\Data";

            if (net_check.CheckForInternetConnection(3000, ConfigurationManager.AppSettings["InternetCheckUrl"]) == true)
            {
                
                if(Directory.Exists(UpdaterFolderData) == false)
                {
                    Directory.CreateDirectory(UpdaterFolderData);
                }

                // The remote text is staged in temp1.txt and read back as lines so that only the
                // first line is parsed; for example, "7\n" gives onlineVer[0] = "7".
                File.WriteAllText(UpdaterFolderData + "\\" + "temp1.txt", client.DownloadString(ConfigurationManager.AppSettings["VersionUrl"] + "VER_UPDATER.txt"));
                string[] onlineVer = File.ReadAllLines(UpdaterFolderData + "\\" + "temp1.txt");

                if (File.Exists(UpdaterFolderData + "\\" + "version.txt") == true)
                {
                    // The local file is parsed whole, so it must contain only the integer, though
                    // int.Parse accepts surrounding whitespace.
                    if (int.Parse(onlineVer[0]) != int.Parse(File.ReadAllText(UpdaterFolderData + "\\" + "version.txt")))
                    {
                        MessageBox.Show("Updating", "ToolS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Updater_Update();
                    }
                }
                else
                {
                    // A missing local version file is handled like a first install and always
                    // triggers the updater download.
                    MessageBox.Show("Updating", "ToolS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Updater_Update();
                }

                File.Delete(UpdaterFolderData + "\\" + "temp1.txt");

                // This requires the app's Data folder and its version.txt to exist, since neither
                // is created here.
                File.WriteAllText(AppFolderData + "\\" + "temp.txt", client.DownloadString(ConfigurationManager.AppSettings["VersionUrl"] + "VER.txt"));
                string[] AppVer = File.ReadAllLines(AppFolderData + "\\" + "temp.txt");

                if (int.Parse(AppVer[0]) != int.Parse(File.ReadAllText(AppFolderData + "\\" + "version.txt")))
                {
                    // The updater refreshed above is what performs the app update once this
                    // process exits.
                    System.Diagnostics.Process.Start(UpdaterFolder + "\\" + "ToolS_Updater.exe");
                    Application.Exit();
                }

                File.Delete(AppFolderData + "\\" + "temp.txt");

            }
        }

        /// <summary>
        /// Clears the files directly in the updater folder, downloads the zip there and extracts
        /// it. The archive's files under ToolS-main\Updater are moved to the folder root, and the
        /// new remote version is recorded so the next check matches.
        /// </summary>
        static void Updater_Update()
        {
            WebClient client = new WebClient();

            string UpdaterFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater";
            string UpdaterFolderData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater\\Data";

            // Directory.GetFiles is not recursive, so the Data subfolder and its version.txt
            // survive this clear.
            foreach(string file in Directory.GetFiles(UpdaterFolder))
            {
                File.Delete(file);
            }

            client.DownloadFile(ConfigurationManager.AppSettings["ZipUrl"], UpdaterFolder + "\\" + "file.zip");
            ZipFile.ExtractToDirectory(UpdaterFolder + "\\" + "file.zip", UpdaterFolder);

            string[] UpdaterExtractedFiles = Directory.GetFiles(UpdaterFolder + "\\" + "ToolS-main\\" + "Updater");
            for(int i=0; i<UpdaterExtractedFiles.Length; i++)
            {
                // Only the last path segment is kept; for example, ...\ToolS-main\Updater\a.dll is
                // moved as a.dll.
                string[] temp = UpdaterExtractedFiles[i].Split(Path.DirectorySeparatorChar);
                File.Move(UpdaterExtractedFiles[i], UpdaterFolder + "\\" + temp[temp.Length-1]);
            }

            File.WriteAllText(UpdaterFolderData + "\\" + "version.txt", client.DownloadString(ConfigurationManager.AppSettings["VersionUrl"] + "VER_UPDATER.txt"));
            // Removing the extracted tree and the zip leaves only the moved files.
            Directory.Delete(UpdaterFolder + "\\" + "ToolS-main", true);
            File.Delete(UpdaterFolder + "\\" + "file.zip");
        }
    }
}
