/*
 * Entry point that runs the main window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace ToolS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
