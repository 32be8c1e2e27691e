// Stand-in for the game's own HTTP server (a WCF "UserService" that the game reaches at
// http://<host>.example:11148/Service/UserService/...). That server is not rebuilt: this is a
// plain HttpListener on 127.0.0.1 that answers the URLs src/ names, in the form src/ parses (WCF
// XML: <string xmlns="http://schemas.microsoft.com/2003/10/Serialization/">text</string>, the
// text being JSON where the caller reads JSON). It keeps what is posted in memory (Store.cs) and
// computes every answer from it. UnityEngine.WWW rewrites the code's *.example hosts to this
// server (see WWW.ServerBase there).
//
// Routes (all under /Service/UserService/, names case-insensitive, a trailing '/' allowed):
//   GET  GetTimeAndDate                          -> the clock now, "yyyy-MM-ddTHH:mm:ss" (local time)
//   GET  SetScore?ht={json}                      -> "true"; json: nickname, email, score, appid, UDID
//   GET  GetTop/{gameId}                         -> JSON list of {Nick, Email, Score}, the best ten first
//   POST AddWorld (form Name, Owner, NumberOfVotes, UserID, Thumbnail, FileOfChanges) -> the new id
//   GET  GetWorld/{id}                           -> JSON {Id, ID, Name, Owner, NumberOfVotes, UserID, FileOfChanges}
//   GET  GetThumbnail/{id}                       -> the thumbnail as posted (base64 JPG)
//   GET  GetWorldsNumberOfVotes?pageNum&pageSize&name&owner[&PagingCount=true]
//                                                -> JSON list of {ID, Name, Owner, NumberOfVotes}, most
//                                                   votes first, then {PagingCount} when asked
//   POST IncreaseNumberOfVoters (form WorldID, UserID) -> the world's new number of votes
//   POST SignIn (form Email, Password[, GameId]) -> JSON {UserId, Email}; UserId 0 = wrong
//                                                   password; a new email creates the account
//   POST ChangePassword (form Email, OldPassword, NewPassword) -> "true" or "false"
//   POST SetUserWeapon (form UserId, GameId, WeaponId[, GunLevel, Experience, BoostActive, Unlocked,
//                       BoostEndTime])           -> the record's UserWeaponId
//   GET  GetUserWeapons/{userId}/{gameId}        -> JSON list of JsonUserWeapon
//   POST SetUserMap (form UserId, GameId, MapId, Name, Unlocked) -> "true"
//   GET  GetUserMaps/{userId}/{gameId}           -> JSON list of JsonUserMap
//   POST SetUserGame (form UserId, GameId[, Coins, Diamonds, Achivements]) -> "true"
// Errors: 400 (bad or missing field), 404 (unknown route, world or user), 405 (wrong method),
// with an empty body and the reason in the status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        private const string ServicePrefix = "/Service/UserService/";
        private const string WcfNamespace = "http://schemas.microsoft.com/2003/10/Serialization/";
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly Store store = new Store();
        private readonly object gate = new object();
        private HttpListener listener;
        private Task acceptLoop;

        public Server(int port)
        {
            if (port <= 0 || port > 65535) throw new ArgumentOutOfRangeException("port");
            Port = port;
        }

        public int Port { get; private set; }

        /// <summary>"http://127.0.0.1:PORT", the value for UnityEngine.WWW.ServerBase.</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port.ToString(CultureInfo.InvariantCulture); } }

        public void Start()
        {
            lock (gate)
            {
                if (listener != null) return;
                var l = new HttpListener();
                l.Prefixes.Add(BaseUrl + "/");
                l.Start();
                listener = l;
                acceptLoop = Task.Run(() => AcceptLoop(l));
            }
        }

        public void Stop()
        {
            HttpListener l;
            Task loop;
            lock (gate)
            {
                l = listener;
                loop = acceptLoop;
                listener = null;
                acceptLoop = null;
            }
            if (l == null) return;
            try { l.Stop(); } catch (ObjectDisposedException) { }
            l.Close();
            try { if (loop != null) loop.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
        }

        public void Dispose() { Stop(); }

        /// <summary>Starts a server on a free port of 127.0.0.1 (for tests); BaseUrl tells where.</summary>
        public static Server StartOnFreePort()
        {
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var server = new Server(port);
                try
                {
                    server.Start();
                    return server;
                }
                catch (HttpListenerException) when (attempt < 20)
                {
                    // taken in between: try another
                }
            }
        }

        private async Task AcceptLoop(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await l.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return; // stopped
                }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        // ---- request handling -----------------------------------------------------------------

        private sealed class HttpError : Exception
        {
            public readonly int Status;
            public HttpError(int status, string message) : base(message) { Status = status; }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                string text = Dispatch(ctx.Request);
                Write(ctx.Response, 200, "OK", "<string xmlns=\"" + WcfNamespace + "\">" + EscapeText(text ?? string.Empty) + "</string>");
            }
            catch (HttpError e)
            {
                Write(ctx.Response, e.Status, e.Message, null);
            }
            catch (Exception e)
            {
                Write(ctx.Response, 500, "Internal error: " + e.GetType().Name, null);
            }
        }

        private static void Write(HttpListenerResponse response, int status, string reason, string body)
        {
            try
            {
                response.StatusCode = status;
                response.StatusDescription = StatusLine(reason);
                byte[] bytes = body == null ? new byte[0] : Utf8.GetBytes(body);
                if (body != null) response.ContentType = "application/xml; charset=utf-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // the client went away
            }
        }

        /// <summary>XML text content as WCF writes it: &amp;, &lt;, &gt; and CR escaped.</summary>
        private static string EscapeText(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#xD;");
        }

        private static string StatusLine(string reason)
        {
            var sb = new StringBuilder();
            foreach (char c in reason ?? string.Empty)
                sb.Append(c >= 32 && c < 127 ? c : ' ');
            return sb.Length == 0 ? "Error" : sb.ToString();
        }

        private string Dispatch(HttpListenerRequest request)
        {
            string raw = request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = WebUtility.UrlDecode(q >= 0 ? raw.Substring(0, q) : raw);
            Dictionary<string, string> query = ParseFields(q >= 0 ? raw.Substring(q + 1) : string.Empty);

            if (!path.StartsWith(ServicePrefix, StringComparison.OrdinalIgnoreCase))
                throw new HttpError(404, "No such service");
            string[] parts = path.Substring(ServicePrefix.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) throw new HttpError(404, "No operation");
            string op = parts[0].ToLowerInvariant();
            bool post = string.Equals(request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);

            switch (op)
            {
                case "gettimeanddate":
                    Get(post);
                    return DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

                case "setscore":
                    Get(post);
                    return SetScore(query);

                case "gettop":
                    Get(post);
                    // The segment is the game's id (4073, as the level editor sends): one game here.
                    return JsonConvert.SerializeObject(store.GetTop(10));

                case "addworld":
                {
                    var form = Form(request, post);
                    string name = Optional(form, "Name");
                    if (string.IsNullOrWhiteSpace(name)) throw new HttpError(400, "Name is required");
                    long id = store.AddWorld(name, Optional(form, "Owner"), Optional(form, "UserID"),
                        Optional(form, "Thumbnail"), Optional(form, "FileOfChanges"));
                    return id.ToString(CultureInfo.InvariantCulture);
                }

                case "getworld":
                {
                    Get(post);
                    var world = store.GetWorld(PathLong(parts, "id"));
                    if (world == null) throw new HttpError(404, "No such world");
                    return JsonConvert.SerializeObject(world);
                }

                case "getthumbnail":
                {
                    Get(post);
                    string thumb = store.GetThumbnail(PathLong(parts, "id"));
                    if (thumb == null) throw new HttpError(404, "No such world");
                    return thumb;
                }

                case "getworldsnumberofvotes":
                {
                    Get(post);
                    int pageNum = OptionalInt(query, "pageNum") ?? 1;
                    int pageSize = OptionalInt(query, "pageSize") ?? 20;
                    if (pageNum < 1) pageNum = 1;
                    if (pageSize < 1) throw new HttpError(400, "pageSize must be positive");
                    bool paging = (OptionalBool(query, "PagingCount") ?? false);
                    return JsonConvert.SerializeObject(store.FindWorlds(pageNum, pageSize, Optional(query, "name"), Optional(query, "owner"), paging));
                }

                case "increasenumberofvoters":
                {
                    var form = Form(request, post);
                    long id = RequiredLong(form, "WorldID");
                    int votes = store.Vote(id, Optional(form, "UserID"));
                    if (votes < 0) throw new HttpError(404, "No such world");
                    return votes.ToString(CultureInfo.InvariantCulture);
                }

                case "signin":
                {
                    var form = Form(request, post);
                    string email = Required(form, "Email");
                    string password = Required(form, "Password");
                    int userId;
                    string storedEmail;
                    store.SignIn(email, password, out userId, out storedEmail);
                    return JsonConvert.SerializeObject(new Dictionary<string, object>
                    {
                        { "UserId", userId }, { "Email", storedEmail },
                    });
                }

                case "changepassword":
                {
                    var form = Form(request, post);
                    bool ok = store.ChangePassword(Required(form, "Email"), Required(form, "OldPassword"), Required(form, "NewPassword"));
                    return ok ? "true" : "false";
                }

                case "setuserweapon":
                {
                    var form = Form(request, post);
                    int userId = KnownUser(RequiredInt(form, "UserId"));
                    int id = store.SetWeapon(userId, RequiredInt(form, "GameId"), RequiredInt(form, "WeaponId"),
                        OptionalInt(form, "GunLevel"), OptionalInt(form, "Experience"), OptionalBool(form, "BoostActive"),
                        OptionalBool(form, "Unlocked"), Optional(form, "BoostEndTime"));
                    return id.ToString(CultureInfo.InvariantCulture);
                }

                case "getuserweapons":
                    Get(post);
                    return JsonConvert.SerializeObject(store.GetWeapons(KnownUser(PathInt(parts, 1, "userId")), PathInt(parts, 2, "gameId")));

                case "setusermap":
                {
                    var form = Form(request, post);
                    int userId = KnownUser(RequiredInt(form, "UserId"));
                    store.SetMap(userId, RequiredInt(form, "GameId"), RequiredInt(form, "MapId"), Optional(form, "Name"),
                        OptionalBool(form, "Unlocked") ?? false);
                    return "true";
                }

                case "getusermaps":
                    Get(post);
                    return JsonConvert.SerializeObject(store.GetMaps(KnownUser(PathInt(parts, 1, "userId")), PathInt(parts, 2, "gameId")));

                case "setusergame":
                {
                    var form = Form(request, post);
                    int userId = KnownUser(RequiredInt(form, "UserId"));
                    store.SetGame(userId, RequiredInt(form, "GameId"), OptionalInt(form, "Coins"), OptionalInt(form, "Diamonds"),
                        Optional(form, "Achivements"));
                    return "true";
                }

                default:
                    throw new HttpError(404, "No such operation: " + parts[0]);
            }
        }

        private string SetScore(Dictionary<string, string> query)
        {
            string ht = Required(query, "ht");
            Dictionary<string, object> data;
            try
            {
                data = JsonConvert.DeserializeObject<Dictionary<string, object>>(ht);
            }
            catch (JsonException)
            {
                throw new HttpError(400, "ht is not a JSON object");
            }
            if (data == null) throw new HttpError(400, "ht is not a JSON object");
            data = new Dictionary<string, object>(data, StringComparer.OrdinalIgnoreCase);

            object scoreValue;
            double score;
            if (!data.TryGetValue("score", out scoreValue) || scoreValue == null ||
                !double.TryParse(Convert.ToString(scoreValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out score))
                throw new HttpError(400, "score is required");

            store.SetScore(Text(data, "nickname"), Text(data, "email"), Text(data, "UDID"), (long)Math.Round(score));
            return "true";
        }

        private static string Text(Dictionary<string, object> data, string key)
        {
            object v;
            return data.TryGetValue(key, out v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : string.Empty;
        }

        // ---- field helpers --------------------------------------------------------------------

        private static void Get(bool post)
        {
            if (post) throw new HttpError(405, "Use GET");
        }

        private static Dictionary<string, string> Form(HttpListenerRequest request, bool post)
        {
            if (!post) throw new HttpError(405, "Use POST");
            string body;
            using (var reader = new StreamReader(request.InputStream, Utf8))
                body = reader.ReadToEnd();
            return ParseFields(body);
        }

        /// <summary>Parses "a=b&amp;c=d" (application/x-www-form-urlencoded or a query); the last value wins.</summary>
        private static Dictionary<string, string> ParseFields(string s)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in s.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(0, eq) : pair);
                string value = eq >= 0 ? WebUtility.UrlDecode(pair.Substring(eq + 1)) : string.Empty;
                result[key] = value;
            }
            return result;
        }

        private static string Optional(Dictionary<string, string> fields, string name)
        {
            string v;
            return fields.TryGetValue(name, out v) ? v : string.Empty;
        }

        private static string Required(Dictionary<string, string> fields, string name)
        {
            string v = Optional(fields, name);
            if (string.IsNullOrWhiteSpace(v)) throw new HttpError(400, name + " is required");
            return v;
        }

        private static int? OptionalInt(Dictionary<string, string> fields, string name)
        {
            string v = Optional(fields, name).Trim();
            if (v.Length == 0) return null;
            int i;
            if (!int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) throw new HttpError(400, name + " must be an integer");
            return i;
        }

        private static int RequiredInt(Dictionary<string, string> fields, string name)
        {
            int? i = OptionalInt(fields, name);
            if (i == null) throw new HttpError(400, name + " is required");
            return i.Value;
        }

        private static long RequiredLong(Dictionary<string, string> fields, string name)
        {
            long l;
            if (!long.TryParse(Required(fields, name).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                throw new HttpError(400, name + " must be an integer");
            return l;
        }

        private static bool? OptionalBool(Dictionary<string, string> fields, string name)
        {
            string v = Optional(fields, name).Trim();
            if (v.Length == 0) return null;
            if (v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            if (v == "0" || v.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            throw new HttpError(400, name + " must be true or false");
        }

        private static int PathInt(string segment, string name)
        {
            int i;
            if (!int.TryParse(segment, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) throw new HttpError(400, name + " must be an integer");
            return i;
        }

        private static int PathInt(string[] parts, int index, string name)
        {
            if (parts.Length <= index) throw new HttpError(400, name + " is required");
            return PathInt(parts[index], name);
        }

        private static long PathLong(string[] parts, string name)
        {
            long l;
            if (parts.Length < 2) throw new HttpError(400, name + " is required");
            if (!long.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) throw new HttpError(400, name + " must be an integer");
            return l;
        }

        private int KnownUser(int userId)
        {
            if (!store.UserExists(userId)) throw new HttpError(404, "No such user");
            return userId;
        }
    }
}
