// Stand-in for UnityEngine.Networking (small working replacement): a texture request is a real
// HTTP GET; the bytes become a blank placeholder texture, since nothing is rendered.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone { get { return task.IsCompleted; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string uri;
        internal byte[] data;
        UnityWebRequestAsyncOperation operation;

        internal UnityWebRequest(string uri) { this.uri = uri; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            operation = new UnityWebRequestAsyncOperation { task = Fetch() };
            return operation;
        }

        async Task Fetch()
        {
            try { data = await client.GetByteArrayAsync(uri); }
            catch (Exception e) { error = e.Message; }
        }

        public bool isDone { get { return operation != null && operation.isDone; } }
        public string error { get; private set; }
        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri); }
    }

    public static class DownloadHandlerTexture
    {
        /// <summary>
        /// Unity decodes the downloaded image into the texture; this stub ignores the bytes and
        /// returns a blank 1x1 texture named by the byte count.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest www) { return new Texture2D(1, 1) { name = www.data.Length + " bytes" }; }
    }
}
