// Part of the plain stand-in for the Unity game engine (not the engine): WWW, a real HTTP GET
// through HttpClient, so the machine's HTTP_PROXY setting applies.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task request;
        private string body = "";
        private string failure;

        /// <summary>
        /// Starts the GET at once; a coroutine yielding this resumes once it is done.
        /// </summary>
        public WWW(string url)
        {
            request = Get(url);
        }

        public bool isDone => request.IsCompleted;

        public string text => body;

        /// <summary>
        /// Null on success; else the status ("404 Not Found") or the failure's message.
        /// </summary>
        public string error => failure;

        private async Task Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }
    }
}
