// Stand-in for the Unity engine: WWW and WWWForm over real HTTP. A request runs in the
// background; the player loop waits for it at the next frame (up to WWW.timeout seconds), so a
// coroutine that yields it resumes one frame later, with text or error set.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public sealed class WWW
    {
        private static readonly HttpClient s_client = new HttpClient();
        private static readonly List<WWW> s_pending = new List<WWW>();
        private readonly Task<string> m_task;

        /// <summary>Seconds a frame waits for a request before it fails.</summary>
        public static float timeout = 10f;

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            m_task = Send(url, form);
            s_pending.Add(this);
        }

        private static async Task<string> Send(string url, WWWForm form)
        {
            HttpResponseMessage response = form == null
                ? await s_client.GetAsync(url)
                : await s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields));
            string body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return body;
        }

        private void Finish()
        {
            try
            {
                if (!m_task.Wait(TimeSpan.FromSeconds(timeout)))
                    error = "Request timeout";
                else
                    text = m_task.Result;
            }
            catch (AggregateException e)
            {
                Exception inner = e.InnerException;
                error = inner is HttpRequestException && inner.InnerException != null ? inner.InnerException.Message : inner.Message;
            }
            if (text == null)
                text = string.Empty;
            isDone = true;
        }

        internal static void WaitForPending()
        {
            foreach (WWW www in s_pending.ToArray())
                www.Finish();
            s_pending.Clear();
        }
    }
}
