// Stand-in for the separate ToolS_Updater program: it only records that it was started.
using System;
using System.IO;

namespace ToolS
{
    class ToolS_Updater
    {
        static void Main()
        {
            File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "LorbeLix\\ToolS_Updater\\Data\\started.txt", "started");
        }
    }
}
