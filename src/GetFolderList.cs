 /*
  * Returns only the final name segment of each immediate subfolder of a path; deeper nested
  * folders are not listed.
  */
 using System;
using System.Collections.Generic;
using System.IO;

namespace ToolS
{
    class GetFolderList
    {
        public List<string> GetFolderList_Fun(string path)
        {
            List<string> templist = new List<string>(); ;
            string[] arr = Directory.GetDirectories(path);
            foreach (string s in arr)
            {
                string[] temp = s.Split(Path.DirectorySeparatorChar);
                templist.Add(temp[temp.Length - 1]);
            }
            return templist;
        }
    }
}
