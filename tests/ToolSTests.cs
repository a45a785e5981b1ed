/*
 * xUnit tests that point the application-data folder at a temporary home through XDG_CONFIG_HOME
 * and serve the stubs/ToolS-main folder over HTTP on localhost:8124. Each test first calls Install
 * to reset that home with chosen app and updater version numbers. It then runs the main window,
 * the update check or the connection probe, and checks the tree nodes or the files left behind.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ToolS
{
    public class ToolSTests
    {
        static string home = Path.Combine(Path.GetTempPath(), "ToolS.Tests");
        /// <summary>
        /// This is four levels above the test output folder, where the stubs folder holding
        /// ToolS-main is expected.
        /// </summary>
        static string stubs = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../../../stubs");
        static string app = Path.Combine(home, "LorbeLix", "ToolS");
        static string updater = Path.Combine(home, "LorbeLix", "ToolS_Updater");

        static ToolSTests()
        {
            // On Unix, .NET resolves SpecialFolder.ApplicationData from XDG_CONFIG_HOME, so the
            // code under test reads and writes inside home.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Thread server = new Thread(() => UpdateServer.Serve("http://localhost:8124/", Path.Combine(stubs, "ToolS-main")));
            // The thread is a background thread so that the endless serve loop does not keep the
            // test process alive.
            server.IsBackground = true;
            server.Start();
            // Polls VER.txt at most 50 times with 100 ms pauses so the listener is up before any
            // test runs; if it never answers, the loop simply ends.
            for (int i = 0; i < 50 && new Check_Internet_Access().CheckForInternetConnection(3000, "http://localhost:8124/VER.txt") == false; i++)
            {
                Thread.Sleep(100);
            }
        }

        static void Install(string appVersion, string updaterVersion)
        {
            // Deleting the whole home first means no file from an earlier test survives into the
            // next one.
            if (Directory.Exists(home) == true)
            {
                Directory.Delete(home, true);
            }
            Directory.CreateDirectory(Path.Combine(app, "Data"));
            Directory.CreateDirectory(Path.Combine(updater, "Data"));
            File.WriteAllText(Path.Combine(app, "Data", "version.txt"), appVersion);
            File.WriteAllText(Path.Combine(updater, "Data", "version.txt"), updaterVersion);
        }

        [Fact]
        public void MainWindowListsAppFolders()
        {
            Install("2", "2");
            Directory.CreateDirectory(Path.Combine(app, "App", "Net"));
            Directory.CreateDirectory(Path.Combine(app, "App", "Disk"));
            File.WriteAllText(Path.Combine(app, "App", "Net", "ping.exe"), "");
            // The test expects this entry to appear as trace, cut at its first dot.
            File.WriteAllText(Path.Combine(app, "App", "Net", "trace.route.exe"), "");

            MainForm form = new MainForm();
            form.Show();

            TreeNodeCollection nodes = form.tree.Nodes;
            Assert.Equal(new[] { "Disk", "Net" }, Names(nodes));
            // Names sorts its own array, so the Net node is picked by its text rather than by its
            // position.
            TreeNode net = nodes[0].Text == "Net" ? nodes[0] : nodes[1];
            Assert.Equal(new[] { "ping", "trace" }, Names(net.Nodes));
            form.Close();
        }

        [Fact]
        public void NewUpdaterIsInstalledFromTheArchive()
        {
            // With the updater at 1 and the app at 2, the check is expected to replace the updater
            // from the served archive.
            Install("2", "1");
            // A Windows Forms timer ticks only while a message loop runs on this thread; after 500
            // ms it closes the first open form so the update check can return.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 500;
            timer.Tick += (sender, e) => Application.OpenForms[0].Close();
            timer.Start();

            CheckForUpdates.CheckForUpdates_Method();
            timer.Stop();

            Assert.True(File.Exists(Path.Combine(updater, "ToolS_Updater.exe")));
            Assert.Equal("2", File.ReadAllText(Path.Combine(updater, "Data", "version.txt")).Trim());
            // The unpacked archive folder, the downloaded zip and both temporary version files
            // must all be gone afterwards.
            Assert.False(Directory.Exists(Path.Combine(updater, "ToolS-main")));
            Assert.False(File.Exists(Path.Combine(updater, "file.zip")));
            Assert.False(File.Exists(Path.Combine(updater, "Data", "temp1.txt")));
            Assert.False(File.Exists(Path.Combine(app, "Data", "temp.txt")));
        }

        [Fact]
        public void OutdatedAppStartsTheUpdater()
        {
            // App version 1 is expected to count as outdated, so the check should launch the
            // copied updater, which writes started.txt.
            Install("1", "2");
            File.Copy(Path.Combine(stubs, "ToolS-main", "Updater", "ToolS_Updater.exe"), Path.Combine(updater, "ToolS_Updater.exe"));

            CheckForUpdates.CheckForUpdates_Method();

            string started = Path.Combine(updater, "Data", "started.txt");
            // The updater runs as its own process, so its marker file is polled for up to 5
            // seconds.
            for (int i = 0; i < 50 && File.Exists(started) == false; i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(started));
        }

        [Fact]
        public void NoConnectionWhenNothingAnswers()
        {
            // Nothing listens on port 1, so the probe must report no connection.
            Assert.False(new Check_Internet_Access().CheckForInternetConnection(3000, "http://localhost:1/"));
        }

        static string[] Names(TreeNodeCollection nodes)
        {
            string[] names = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                names[i] = nodes[i].Text;
            }
            // Sorting makes the comparisons independent of the order in which folders and files
            // are listed.
            Array.Sort(names);
            return names;
        }
    }
}
