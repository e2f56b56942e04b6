// Stand-in of the Unity engine (not Unity): WWW and WWWForm over real HTTP (POST with a form, GET without).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        private readonly Task task;
        private byte[] body = new byte[0];
        private string failure;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(url, form);
        }

        private async Task Fetch(string address, WWWForm form)
        {
            try
            {
                Uri uri = new Uri(address);
                if (uri.IsFile)
                {
                    body = await System.IO.File.ReadAllBytesAsync(uri.LocalPath);
                    return;
                }
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(uri)
                    : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
                body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.GetBaseException().Message;
            }
        }

        internal void WaitUntilDone()
        {
            try { task.Wait(TimeSpan.FromSeconds(30)); } catch (AggregateException) { }
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? body : new byte[0]; } }
        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : ""; } }

        public Texture2D texture
        {
            // A blank 2×2 texture whatever was downloaded, since LoadImage here does not decode;
            // Unity's holds the decoded image.
            get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
    }
}
