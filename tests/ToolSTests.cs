using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ToolS
{
    public class ToolSTests
    {
        static string home = Path.Combine(Path.GetTempPath(), "ToolS.Tests");

        static ToolSTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        [Fact]
        public void MainWindowListsAppFolders()
        {
            string appFolder = Path.Combine(home, "LorbeLix", "ToolS", "App");
            if (Directory.Exists(appFolder) == true)
            {
                Directory.Delete(appFolder, true);
            }
            Directory.CreateDirectory(Path.Combine(appFolder, "Net"));
            Directory.CreateDirectory(Path.Combine(appFolder, "Disk"));
            File.WriteAllText(Path.Combine(appFolder, "Net", "ping.exe"), "");
            File.WriteAllText(Path.Combine(appFolder, "Net", "trace.route.exe"), "");

            MainForm form = new MainForm();
            form.Show();

            TreeNodeCollection nodes = form.tree.Nodes;
            Assert.Equal(new[] { "Disk", "Net" }, Names(nodes));
            TreeNode net = nodes[0].Text == "Net" ? nodes[0] : nodes[1];
            Assert.Equal(new[] { "ping", "trace" }, Names(net.Nodes));
            form.Close();
        }

        static string[] Names(TreeNodeCollection nodes)
        {
            string[] names = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
            {
                names[i] = nodes[i].Text;
            }
            Array.Sort(names);
            return names;
        }
    }
}
