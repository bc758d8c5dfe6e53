// Stand-in for the UnityHTTP library's Request and Response (namespace HTTP). Send does real HTTP
// off the player loop (HttpClient) and calls back inside it (PlayerLoop.Post). The form is sent as
// an application/x-www-form-urlencoded body with every method, GET and DELETE included.
// HostMap (a setting of the start) sends requests for a host name to another base address.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Request
    {
        /// <summary>
        /// Host name -> base address, e.g. "api.bingo-server.example" -> "http://127.0.0.1:8080".
        /// A request to a host in the map goes to that base with the same path and query.
        /// </summary>
        public static Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string method;
        readonly string uri;
        readonly byte[] body;

        public Request(string method, string uri, WWWForm form)
        {
            this.method = (method ?? "GET").Trim().ToUpperInvariant();
            this.uri = uri;
            body = form != null ? form.data : null;
        }

        /// <summary>The answer; null when no answer came (bad address, no connection).</summary>
        public Response response { get; set; }

        /// <summary>Sends the request; the callback runs inside the player loop with this request.</summary>
        public void Send(Action<Request> callback)
        {
            string target = Target(uri);
            Task.Run(async () =>
            {
                try
                {
                    if (target == null) throw new UriFormatException("not an absolute URL: \"" + uri + "\"");
                    using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), target))
                    {
                        if (body != null)
                        {
                            message.Content = new ByteArrayContent(body);
                            message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        }
                        using (HttpResponseMessage answer = await Client.SendAsync(message))
                        {
                            string text = await answer.Content.ReadAsStringAsync();
                            response = new Response(text);
                        }
                    }
                }
                catch (Exception e)
                {
                    string error = e.Message;
                    PlayerLoop.Post(() => Debug.LogWarning("HTTP " + method + " " + (target ?? uri) + " failed: " + error));
                }
                if (callback != null) PlayerLoop.Post(() => callback(this));
            });
        }

        /// <summary>The URL to use: spaces trimmed, doubled slashes in the path made single, and
        /// the host replaced by its HostMap base where it has one. Null when it is not a URL.</summary>
        static string Target(string url)
        {
            Uri parsed;
            if (url == null || !Uri.TryCreate(url.Trim(), UriKind.Absolute, out parsed)) return null;
            if (parsed.Scheme != Uri.UriSchemeHttp && parsed.Scheme != Uri.UriSchemeHttps) return null;
            string path = Regex.Replace(parsed.AbsolutePath, "/{2,}", "/");
            string baseAddress;
            Dictionary<string, string> map = HostMap;
            if (map != null && map.TryGetValue(parsed.Host, out baseAddress) && !string.IsNullOrEmpty(baseAddress))
                return baseAddress.TrimEnd('/') + path + parsed.Query;
            return parsed.GetLeftPart(UriPartial.Authority) + path + parsed.Query;
        }
    }

    public class Response
    {
        internal Response(string text)
        {
            Text = text ?? "";
        }

        /// <summary>The body as text.</summary>
        public string Text { get; private set; }
    }
}
