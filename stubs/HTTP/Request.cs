// Stands in for the HTTP client library's Request (namespace HTTP): one request sent over real HTTP
// with System.Net.Http on a worker thread; the caller polls isDone each frame.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace HTTP
{
    public class Request
    {
        // Idle connections are dropped before the server stand-in's 15 s keep-alive ends, so none is reused as it closes.
        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { PooledConnectionIdleTimeout = TimeSpan.FromSeconds(10) });

        /// <summary>
        /// When false the request asks caches on the way not to answer from a stored copy.
        /// </summary>
        public bool useCache;

        public volatile bool isDone;

        /// <summary>
        /// Set before isDone when the server answered with a success status.
        /// </summary>
        public Response response;

        private readonly string method;
        private readonly string uri;
        private readonly byte[] bytes;
        private Exception exception;

        public Request(string method, string uri, byte[] bytes)
        {
            this.method = method.ToUpperInvariant();
            this.uri = uri;
            this.bytes = bytes;
        }

        /// <summary>
        /// Null until the request has failed: the transport's exception, or an HTTPException for a
        /// status outside 2xx.
        /// </summary>
        public Exception error
        {
            get { return exception; }
        }

        public void Send()
        {
            isDone = false;
            Task.Run(SendAsync);
        }

        private async Task SendAsync()
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (bytes != null)
                    {
                        message.Content = new ByteArrayContent(bytes);
                    }
                    if (!useCache)
                    {
                        message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                    }
                    using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
                    {
                        byte[] body = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (answer.IsSuccessStatusCode)
                        {
                            response = new Response(body);
                        }
                        else
                        {
                            exception = new HTTPException("HTTP " + (int)answer.StatusCode + " " + answer.ReasonPhrase + " from " + uri);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            isDone = true;
        }
    }
}
