/*
 * Reports connectivity by sending a single HTTP request to a URL and returning true if a response
 * arrives within the timeout.
 */
using System.Net;

namespace ToolS
{
    class Check_Internet_Access
    {
        public bool CheckForInternetConnection(int timeoutMs = 3000, string url = "https://www.google.com")
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.KeepAlive = false;
                request.Timeout = timeoutMs;
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return true;
                }
            }
            catch
            {
                // GetResponse throws for error statuses, timeouts and name lookup failures, so
                // each of these yields false.
                return false;
            }
        }
    }
}
