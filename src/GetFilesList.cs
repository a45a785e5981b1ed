/*
 * Lists the names of the files directly in a folder, cut at the first dot. For example,
 * "report.v2.txt" yields "report", while "README" is kept whole.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ToolS
{
    class GetFilesList
    {
        public List<string> GetFilesList_Fun(string path)
        {
            List<string> templist = new List<string>(); ;
            string[] arr = Directory.GetFiles(path);
            foreach (string s in arr)
            {
                string[] temp = s.Split(Path.DirectorySeparatorChar);
                string[] tempName = temp[temp.Length - 1].Split('.');
                templist.Add(tempName[0]);
            }
            return templist;
        }
    }
}
