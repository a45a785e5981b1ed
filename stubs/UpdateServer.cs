// Stand-in for ToolS's update server: the repository's raw files (VER.txt, VER_UPDATER.txt) and its zip archive.
using System.IO;
using System.IO.Compression;
using System.Net;

namespace ToolS
{
    public static class UpdateServer
    {
        public static void Serve(string prefix, string folder)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = folder + context.Request.Url.AbsolutePath;
                byte[] data = null;
                if (path.EndsWith(".zip") == true)
                {
                    string zip = Path.GetTempFileName();
                    File.Delete(zip);
                    ZipFile.CreateFromDirectory(folder, zip, CompressionLevel.Fastest, true);
                    data = File.ReadAllBytes(zip);
                    File.Delete(zip);
                }
                else if (File.Exists(path) == true)
                {
                    data = File.ReadAllBytes(path);
                }

                if (data == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                context.Response.Close();
            }
        }

        static void Main(string[] args)
        {
            Serve(args[0], args[1]);
        }
    }
}
