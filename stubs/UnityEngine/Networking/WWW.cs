// Stand-in for Unity's legacy WWW and WWWForm (UnityEngine, Unity 5.x): real HTTP through
// HttpClient. The request starts at construction and runs on the thread pool (tracked by the
// engine stand-in, whose next step waits for it); a coroutine that yields the WWW resumes once
// the request is done. Only the members src/ uses.
//
// Setting: WWW.ServerBase (env GAME_SERVER_URL, else "http://127.0.0.1:" + (env GAME_SERVER_PORT
// or 8765)). Every URL whose host ends with ".example" (the game server's hosts in src/) is sent
// to ServerBase instead, keeping its path and query; other hosts are left alone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient Client = new HttpClient();
        // Requests to this machine go direct, whatever proxy the environment names.
        private static readonly HttpClient LocalClient = new HttpClient(new HttpClientHandler { UseProxy = false });

        private static string serverBase = DefaultServerBase();

        /// <summary>Where *.example URLs go, e.g. "http://127.0.0.1:8765" (no trailing slash needed).</summary>
        public static string ServerBase
        {
            get { return serverBase; }
            set { serverBase = string.IsNullOrEmpty(value) ? DefaultServerBase() : value; }
        }

        private volatile bool done;
        private string bodyText = string.Empty;
        private string failure;

        /// <summary>GET.</summary>
        public WWW(string url) : this(url, null, null) { }

        /// <summary>POST of the form's fields, with the form's headers.</summary>
        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }

        /// <summary>POST of postData with the given request headers (GET when postData is null).</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            string target = Redirect(url);
            // The next engine step waits for it, so answers arrive in a fixed order.
            UnityEngine.StandIn.Engine.TrackTask(Task.Run(() => Send(target, postData, headers)));
        }

        public override bool keepWaiting { get { return !done; } }

        /// <summary>The body as UTF-8 text; "" until done and when nothing came back.</summary>
        public string text { get { return done ? bodyText : string.Empty; } }

        /// <summary>Null on success; a message on failure or a status other than 2xx (e.g. "404 Not Found").</summary>
        public string error { get { return done ? failure : null; } }

        /// <summary>URL encoding of a string, spaces as '+' (as Unity's WWW.EscapeURL).</summary>
        public static string EscapeURL(string s)
        {
            return s == null ? null : WebUtility.UrlEncode(s);
        }

        private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(url, UriKind.Absolute);
                using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                if (request.Content != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                            }
                            else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            {
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }

                    HttpClient client = uri.IsLoopback ? LocalClient : Client;
                    using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        byte[] received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        bodyText = Encoding.UTF8.GetString(received ?? new byte[0]);
                        if (bodyText.Length > 0 && bodyText[0] == '\uFEFF') bodyText = bodyText.Substring(1);
                        if (!response.IsSuccessStatusCode)
                        {
                            string reason = string.IsNullOrEmpty(response.ReasonPhrase) ? response.StatusCode.ToString() : response.ReasonPhrase;
                            failure = ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture) + " " + reason;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                bodyText = string.Empty;
                failure = e.InnerException != null && !e.Message.Contains(e.InnerException.Message)
                    ? e.Message + " (" + e.InnerException.Message + ")" : e.Message;
            }
            finally
            {
                done = true;
            }
        }

        /// <summary>The URL with a *.example host replaced by ServerBase; any other URL unchanged.</summary>
        internal static string Redirect(string url)
        {
            if (string.IsNullOrEmpty(url)) return url;
            int scheme = url.IndexOf("://", StringComparison.Ordinal);
            if (scheme < 0) return url;
            int start = scheme + 3;
            int end = url.IndexOfAny(new[] { '/', '?', '#' }, start);
            if (end < 0) end = url.Length;
            string authority = url.Substring(start, end - start);
            int at = authority.LastIndexOf('@');
            string host = at >= 0 ? authority.Substring(at + 1) : authority;
            int colon = host.LastIndexOf(':');
            if (colon >= 0 && host.IndexOf(']') < colon) host = host.Substring(0, colon);
            if (!host.EndsWith(".example", StringComparison.OrdinalIgnoreCase)) return url;
            string rest = url.Substring(end);
            if (rest.Length == 0 || rest[0] != '/') rest = "/" + rest;
            return ServerBase.TrimEnd('/') + rest;
        }

        private static string DefaultServerBase()
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (!string.IsNullOrEmpty(url)) return url;
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            return "http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "8765" : port.Trim());
        }
    }

    /// <summary>Form fields for a POST, sent as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>A new dictionary with the form's Content-Type.</summary>
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        /// <summary>The url-encoded fields, "name=value&amp;...".</summary>
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.ASCII.GetBytes(sb.ToString());
            }
        }
    }
}
