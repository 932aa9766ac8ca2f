// Stand-in for the servers VK Songs and its Updater talk to, which can't be reached here: the VK API
// (api.vk.com/method), Last.fm (ws.audioscrobbler.com/2.0), the update site and the Xbox Music catalog.
// One HttpListener on 127.0.0.1 serves them all under one base URL: /method/, /lastfm/, /updates/, /xbox/.
// Requests are handled on background threads; answers come from the in-memory StandInData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace StandInServer
{
    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Thread loop;
        readonly VkApi vk;
        readonly LastFm lastFm;

        /// <summary>The loaded data; handlers change it. Lock it while reading if requests may be in flight.</summary>
        public StandInData Data { get; }
        /// <summary>E.g. "http://127.0.0.1:PORT/", always ending in "/".</summary>
        public string BaseUrl { get; }
        /// <summary>If set, every request is written here as one line.</summary>
        public TextWriter Log { get; set; }

        /// <summary>Loads the data file and listens on a free port of 127.0.0.1.</summary>
        public Server(string dataFilePath) : this(dataFilePath, null) { }

        /// <summary>Loads the data file and listens on the given prefix (null: a free port of 127.0.0.1).</summary>
        public Server(string dataFilePath, string prefix)
        {
            Data = StandInData.Load(dataFilePath);
            vk = new VkApi(Data);
            lastFm = new LastFm(Data);
            if (prefix != null)
            {
                if (!prefix.EndsWith("/")) prefix += "/";
                listener.Prefixes.Add(prefix);
                listener.Start();
                BaseUrl = prefix;
            }
            else BaseUrl = StartOnFreePort();
            loop = new Thread(Loop) { IsBackground = true, Name = "StandInServer" };
            loop.Start();
        }

        string StartOnFreePort()
        {
            for (int attempt = 0; ; attempt++)
            {
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                tcp.Stop();
                // On Windows a user without a URL reservation may only listen on "localhost".
                foreach (var host in new[] { "127.0.0.1", "localhost" })
                {
                    var prefix = "http://" + host + ":" + port + "/";
                    try { listener.Prefixes.Clear(); listener.Prefixes.Add(prefix); listener.Start(); return prefix; }
                    catch (HttpListenerException) when (attempt < 5) { }
                }
            }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { break; }   // stopped
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        public void Dispose()
        {
            try { if (listener.IsListening) listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        void Handle(HttpListenerContext ctx)
        {
            var resp = ctx.Response;
            try
            {
                var req = ctx.Request;
                string raw = req.RawUrl ?? "/";
                int q = raw.IndexOf('?');
                string path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
                var prms = ParseForm(q < 0 ? "" : raw.Substring(q + 1));
                if (req.HasEntityBody)
                    using (var r = new StreamReader(req.InputStream, Encoding.UTF8))
                        foreach (var kv in ParseForm(r.ReadToEnd())) prms[kv.Key] = kv.Value;   // the body wins
                Reply reply;
                // Every request takes this one lock, so handlers run one at a time and a test
                // reading Data under the same lock never sees a half-made change; the real
                // services answer requests concurrently.
                lock (Data)
                {
                    Log?.WriteLine(req.HttpMethod + " " + raw);
                    reply = Route(path, prms);
                }
                Send(resp, reply);
            }
            catch (Exception ex)
            {
                try { Send(resp, new Reply(500, "text/plain", "stand-in server error: " + ex)); } catch { }
            }
        }

        Reply Route(string path, Dictionary<string, string> prms)
        {
            var p = path.TrimStart('/');
            if (p.StartsWith("method/", StringComparison.OrdinalIgnoreCase))
            {
                var name = p.Substring(7);
                bool xml = name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase);
                if (xml) name = name.Substring(0, name.Length - 4);
                return vk.Call(name, prms, xml);
            }
            // Any path beginning with lastfm goes to Last.fm, so /lastfm, /lastfm/ and
            // /lastfm/2.0/ all reach it, while the real service sits under /2.0/.
            if (p.StartsWith("lastfm", StringComparison.OrdinalIgnoreCase)) return lastFm.Call(prms);
            if (p.StartsWith("updates/", StringComparison.OrdinalIgnoreCase)) return Updates(p.Substring(8));
            if (p.Equals("xbox/search", StringComparison.OrdinalIgnoreCase)) return XboxSearch(prms);
            return new Reply(404, "text/plain", "The stand-in server has nothing at " + path);
        }

        string Expand(string url) => url?.Replace("{base}", BaseUrl);

        Reply Updates(string file)
        {
            var u = Data.Updates;
            if (file.Equals("vksongs.xml", StringComparison.OrdinalIgnoreCase))
                return Reply.Xml(new XElement("update",
                    new XElement("version", u.Version ?? "0.0.0.0"),
                    new XElement("download_page_url", Expand(u.DownloadPageUrl) ?? ""),
                    new XElement("new_check_url", Expand(u.NewCheckUrl ?? "{base}updates/vksongs.xml"))));
            if (file.Equals("update.xml", StringComparison.OrdinalIgnoreCase))
                return Reply.Xml(new XElement("update",
                    new XElement("download", Expand(u.Download) ?? ""),
                    new XElement("md5", u.Md5 ?? "")));
            if (u.ArchiveBytes != null && file.Equals(u.ArchiveName, StringComparison.OrdinalIgnoreCase))
                return new Reply(200, "application/zip", u.ArchiveBytes);
            return new Reply(404, "text/plain", "No update file " + file);
        }

        Reply XboxSearch(Dictionary<string, string> prms)
        {
            string q = Get(prms, "q") ?? "";
            int max; if (!int.TryParse(Get(prms, "maxItems"), out max)) max = 25;
            return Reply.Xml(new XElement("artists", Data.Artists
                .Where(a => a.Name.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0).Take(max)
                .Select(a => new XElement("artist", new XElement("name", a.Name), new XElement("image_url", a.ImageUrl)))));
        }

        internal static string Get(Dictionary<string, string> prms, string name)
        {
            string v; return prms.TryGetValue(name, out v) ? v : null;
        }

        /// <summary>Parses "a=1&amp;b=x+y" (UTF-8 percent-encoding).</summary>
        internal static Dictionary<string, string> ParseForm(string s)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in s.Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0) d[Decode(part.Substring(0, eq))] = Decode(part.Substring(eq + 1));
            }
            return d;
        }

        static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        static void Send(HttpListenerResponse resp, Reply r)
        {
            resp.StatusCode = r.Status;
            resp.ContentType = r.ContentType;
            resp.ContentLength64 = r.Body.Length;
            resp.OutputStream.Write(r.Body, 0, r.Body.Length);
            resp.OutputStream.Close();
        }
    }

    /// <summary>An answer: status, content type and bytes.</summary>
    class Reply
    {
        public int Status; public string ContentType; public byte[] Body;
        public Reply(int status, string type, byte[] body) { Status = status; ContentType = type; Body = body; }
        public Reply(int status, string type, string body) : this(status, type + "; charset=utf-8", new UTF8Encoding(false).GetBytes(body)) { }
        public static Reply Xml(XElement root, int status = 200) =>
            new Reply(status, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + root);
        public static Reply Json(string json) => new Reply(200, "application/json", json);
    }
}
