// Stand-in for UnityEngine.Networking.UnityWebRequest and UnityEngine.WWW: real HTTP through
// HttpClient. The request's AsyncOperation, and WWW's wait, end when the answer is in, so the game's
// coroutine waits for it frame by frame. WWW's texture takes its size from the image (StbImageSharp).
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class UploadHandlerRaw
    {
        internal readonly byte[] data;
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandlerBuffer
    {
        internal byte[] data = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage message;
        public int timeout;
        public UploadHandlerRaw uploadHandler;
        public DownloadHandlerBuffer downloadHandler;
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            message = new HttpRequestMessage(new HttpMethod(method), url);
        }

        readonly System.Collections.Generic.List<(string name, string value)> headers = new System.Collections.Generic.List<(string, string)>();

        /// <summary>Kept until sending: a content header (Content-Type) goes on the body, as the engine sends it.</summary>
        public void SetRequestHeader(string name, string value) => headers.Add((name, value));

        public AsyncOperation SendWebRequest()
        {
            var op = new AsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.data);
                    foreach (var (name, value) in headers)
                        if (name.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) message.Content?.Headers.TryAddWithoutValidation(name, value);
                        else message.Headers.TryAddWithoutValidation(name, value);
                    using var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan);
                    using var response = await client.SendAsync(message, cts.Token);
                    // An answer with an error status still leaves error null and isNetworkError
                    // false here, unlike Unity, which also fills error for HTTP error codes; only
                    // responseCode shows such an answer.
                    responseCode = (long)response.StatusCode;
                    var body = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null) downloadHandler.data = body;
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                op.isDone = true;
            });
            return op;
        }

        public void Dispose() => message.Dispose();
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = Task.Run(async () =>
            {
                using var client = new System.Net.Http.HttpClient();
                return await client.GetByteArrayAsync(url);
            });
        }

        public override bool keepWaiting => !download.IsCompleted;
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;

        public Texture2D texture
        {
            get
            {
                // A failed download, or a body that is not an image, gives the engine's 8x8 error texture.
                var image = download.IsCompletedSuccessfully ? StbImageSharp.ImageInfo.FromStream(new System.IO.MemoryStream(download.Result)) : null;
                // ImageInfo reads only the image header, so the texture carries just the width and
                // height and no pixels, unlike Unity, which loads the downloaded image into the
                // texture.
                return image == null ? new Texture2D(8, 8) : new Texture2D(image.Value.Width, image.Value.Height);
            }
        }
    }
}
