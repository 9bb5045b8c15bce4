// Stand-in for UnityEngine.WWW: a real GET for http(s) addresses (done before the constructor returns,
// so runs are repeatable) and a file read for paths. Engine.HostMap sends a host name to an address on
// this machine.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private byte[] data = new byte[0];
        public string error;
        public bool isDone;

        public WWW(string url)
        {
            try {
                if (url.StartsWith("http://") || url.StartsWith("https://")) {
                    UriBuilder uri = new UriBuilder(url);
                    string address;
                    if (Engine.HostMap.TryGetValue(uri.Host, out address)) {
                        string[] parts = address.Split(':');
                        uri.Host = parts[0];
                        if (parts.Length > 1) uri.Port = int.Parse(parts[1]);
                    }
                    HttpResponseMessage response = client.GetAsync(uri.Uri).GetAwaiter().GetResult();
                    data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else {
                    data = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
                }
            }
            catch (Exception e) {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            isDone = true;
        }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(data);
                return t;
            }
        }
    }
}
