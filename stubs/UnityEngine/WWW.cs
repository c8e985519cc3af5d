// Stand-in for Unity's WWW and WWWForm (UnityEngine): a real HTTP request through HttpClient, honouring http_proxy.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction
    {
        volatile bool done;
        string body = "", fault;
        readonly Task request;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { request = Task.Run(() => Send(url, form)); }

        public bool isDone { get { return done; } }
        public string text { get { return done ? body : ""; } }
        public string error { get { return done ? fault : null; } }
        // Game time runs ahead of the clock (the host and tests step frames at once), so a coroutine that yields
        // this waits for the reply, which ends within the request's timeout: it resumes on the next frame.
        public override bool keepWaiting { get { request.Wait(); return !done; } }

        async Task Send(string url, WWWForm form)
        {
            // http_proxy is read for each request (HttpClient.DefaultProxy reads it once per process)
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            HttpClientHandler handler = new HttpClientHandler();
            handler.UseProxy = !string.IsNullOrEmpty(proxy);
            if (handler.UseProxy) handler.Proxy = new WebProxy(proxy.Contains("://") ? proxy : "http://" + proxy);
            try
            {
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                {
                    HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) fault = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                fault = e.Message;
            }
            done = true;
        }
    }

    public partial class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }
}
