// Stand-in for the Unity engine: WWW and WWWForm, real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        private readonly Task m_Task;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private AssetBundle m_Bundle;

        public WWW(string url) : this(url, (WWWForm)null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Task = Fetch(url, form);
        }

        private WWW(string url, AssetBundle bundle)
        {
            this.url = url;
            m_Bundle = bundle;
            m_Task = Task.CompletedTask;
        }

        /// <summary>A bundle from the cache, else "downloaded" and cached: the bundle host is not reached here,
        /// and the bundle's assets are blank placeholders.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc = 0)
        {
            // This reaches no network and ignores crc here, unlike Unity.
            Caching.MarkCached(url, version);
            return new WWW(url, new AssetBundle { name = url });
        }

        private async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await s_Client.GetAsync(url).ConfigureAwait(false)
                    : await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields)).ConfigureAwait(false);
                m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.GetBaseException().Message;
            }
        }

        public string url { get; }

        /// <summary>A frame waits for the reply, so a request always ends within the frame that asks.</summary>
        public bool isDone
        {
            get
            {
                // This blocks the calling thread for up to 20 s here; Unity's isDone never waits.
                m_Task.Wait(TimeSpan.FromSeconds(20));
                return m_Task.IsCompleted;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public float progress
        {
            // Progress jumps from 0 to 1 here, with none of Unity's partial values.
            get { return isDone ? 1f : 0f; }
        }

        public AssetBundle assetBundle
        {
            get { return m_Bundle; }
        }

        /// <summary>
        /// This releases nothing here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
