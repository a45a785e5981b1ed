/*
 * Main window that runs the update check when it loads and then fills a tree covering the whole
 * window. The tree gets one node per folder under the App folder in the roaming application-data
 * directory, and each of those nodes gets a child for every entry listed for that folder.
 */
using System;
using System.Windows.Forms;

namespace ToolS
{
    class MainForm : Form
    {
        public TreeView tree = new TreeView();

        public MainForm()
        {
            Text = "ToolS";
            tree.Dock = DockStyle.Fill;
            Controls.Add(tree);
            Load += MainForm_Load;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The check finishes before the tree is filled, and the window shows only after Load
            // returns.
            CheckForUpdates.CheckForUpdates_Method();

            string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS" + "\\" + "App";
            foreach (string folder in new GetFolderList().GetFolderList_Fun(appFolder))
            {
                TreeNode node = tree.Nodes.Add(folder);
                foreach (string file in new GetFilesList().GetFilesList_Fun(appFolder + "\\" + folder))
                {
                    node.Nodes.Add(file);
                }
            }
        }
    }
}
