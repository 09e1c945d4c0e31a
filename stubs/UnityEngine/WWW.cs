// Stand-in for the Unity engine's WWW (UnityEngine): not the engine, a plain replacement so the game's scripts run here.
// A real HTTP GET; a coroutine that yields it waits until isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return done; } }

        public WWW(string url)
        {
            Debug.Log("WWW GET " + url);
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.GetAsync(url))
                    {
                        text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { error = e.GetBaseException().Message; }
                done = true;
            });
        }
    }
}
