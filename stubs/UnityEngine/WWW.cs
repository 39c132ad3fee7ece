// Stand-in for the Unity engine: WWW (a real HTTP GET through HttpClient, through the proxy that http_proxy names).
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<Result> request;

        public WWW(string url)
        {
            // The proxy variable is read for each request, so a run (or a test) may set it at any time.
            string proxy = Environment.GetEnvironmentVariable(url.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? "https_proxy" : "http_proxy");
            request = Task.Run(() => Get(url, proxy));
        }

        // The frame that first asks waits for the answer (at most the 3 s timeout), so a run does not
        // depend on how fast the network answers compared with the simulated frames.
        public bool isDone { get { return Done != null; } }

        public string error { get { return Done.Error; } }
        public string text { get { return Encoding.UTF8.GetString(Done.Bytes); } }

        public override bool keepWaiting { get { return !isDone; } }

        private Result Done { get { return request.Result; } }

        private static async Task<Result> Get(string url, string proxy)
        {
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy)
            {
                handler.Proxy = new WebProxy(proxy);
            }
            try
            {
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(3) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    return new Result { Bytes = body, Error = error };
                }
            }
            catch (Exception e)
            {
                string message = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
                return new Result { Bytes = new byte[0], Error = message };
            }
        }

        private class Result
        {
            public byte[] Bytes;
            public string Error;
        }
    }
}
