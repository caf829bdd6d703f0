// Stand-in for UnityEngine.WWW (Unity engine): real HTTP through HttpClient, done on a background task; a coroutine
// that yields it resumes once isDone. A body (even an empty one) makes it a POST. LoadFromCacheOrDownload keeps the
// downloaded file in Caching (a cached version is read at once) and opens it as an AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WWW, which reports fractional download progress while a request runs, this
    /// stub's progress jumps straight from 0 to 1 when the background task completes.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly Task<(byte[] bytes, string error)> m_Task;
        readonly string m_CacheFile;
        AssetBundle m_AssetBundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
            m_Task = Send(request);
            EngineLoop.TrackPending(m_Task);
        }

        WWW(string url, string cacheFile)
        {
            this.url = url;
            m_CacheFile = cacheFile;
            m_Task = File.Exists(cacheFile) ? Task.FromResult((File.ReadAllBytes(cacheFile), (string)null)) : Download(url, cacheFile);
            EngineLoop.TrackPending(m_Task);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, Caching.FileFor(url, version)); }

        public string url { get; private set; }
        public bool isDone { get { return m_Task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        // Null when the request succeeded.
        public string error { get { return isDone ? m_Task.Result.error : null; } }
        public byte[] bytes { get { return isDone && m_Task.Result.bytes != null ? m_Task.Result.bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && isDone && error == null && m_CacheFile != null)
                    m_AssetBundle = AssetBundle.Open(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath), bytes);
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, so an unfinished request keeps running; Unity's
        /// Dispose aborts the request and frees what it holds.
        /// </summary>
        public void Dispose() { }

        static async Task<(byte[], string)> Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await s_Client.SendAsync(request).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (Exception e)
            {
                return (null, e.InnerException?.Message ?? e.Message);
            }
        }

        static async Task<(byte[], string)> Download(string url, string cacheFile)
        {
            var result = await Send(new HttpRequestMessage(HttpMethod.Get, url)).ConfigureAwait(false);
            if (result.Item2 == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
                File.WriteAllBytes(cacheFile, result.Item1);
            }
            return result;
        }
    }
}
