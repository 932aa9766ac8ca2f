// Stand-in for the Last.fm web service (ws.audioscrobbler.com/2.0/?method=...), which can't be reached here:
// auth.getMobileSession, track.getInfo, track.scrobble and track.updateNowPlaying, checked against the data
// file's api key, shared secret (api_sig) and users, answered as <lfm status="ok|failed">. Scrobbles are
// recorded in StandInData.Scrobbles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace StandInServer
{
    class LastFm
    {
        class LfmError : Exception { public int Code; public string Text; public LfmError(int code, string text) { Code = code; Text = text; } }

        readonly StandInData d;
        public LastFm(StandInData data) { d = data; }

        public Reply Call(Dictionary<string, string> p)
        {
            var method = (Server.Get(p, "method") ?? "").ToLowerInvariant();
            try
            {
                XElement body;
                switch (method)
                {
                    case "auth.getmobilesession": body = GetMobileSession(p); break;
                    case "track.getinfo": body = GetInfo(p); break;
                    case "track.scrobble": body = Scrobble(p, false); break;
                    case "track.updatenowplaying": body = Scrobble(p, true); break;
                    default: throw new LfmError(3, "Invalid Method - No method with that name in this package");
                }
                return Reply.Xml(new XElement("lfm", new XAttribute("status", "ok"), body));
            }
            catch (LfmError e)
            {
                // Last.fm answers authentication, key and signature errors with 403, the others with 400.
                int status = new[] { 4, 9, 10, 13, 14, 26 }.Contains(e.Code) ? 403 : 400;
                return Reply.Xml(new XElement("lfm", new XAttribute("status", "failed"),
                    new XElement("error", new XAttribute("code", e.Code), e.Text)), status);
            }
        }

        XElement GetMobileSession(Dictionary<string, string> p)
        {
            CheckKey(p); CheckSignature(p);
            string name = Server.Get(p, "username") ?? "", password = Server.Get(p, "password") ?? "";
            var user = d.LastFmUsers.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (user == null) throw new LfmError(4, "Authentication Failed - You do not have permissions to access the service");
            return new XElement("session", new XElement("name", user.Name), new XElement("key", SessionKey(user)), new XElement("subscriber", 0));
        }

        XElement GetInfo(Dictionary<string, string> p)
        {
            CheckKey(p);
            string artist = Required(p, "artist").Trim(), track = Required(p, "track").Trim();
            var t = d.LastFmTracks.FirstOrDefault(x => string.Equals(x.Artist.Trim(), artist, StringComparison.OrdinalIgnoreCase)
                                                     && string.Equals(x.Name.Trim(), track, StringComparison.OrdinalIgnoreCase));
            if (t == null) throw new LfmError(6, "Track not found");
            var images = new[] { "small", "medium", "large", "extralarge" }
                .Zip(new[] { t.ImageSmall, t.ImageMedium, t.ImageLarge, t.ImageExtraLarge }, (size, url) => new { size, url })
                .Where(i => i.url != null).Select(i => new XElement("image", new XAttribute("size", i.size), i.url)).ToList();
            return new XElement("track", new XElement("name", t.Name), t.Url != null ? new XElement("url", t.Url) : null,
                new XElement("duration", t.Duration * 1000), new XElement("artist", new XElement("name", t.Artist)),
                t.Album != null || images.Count > 0
                    ? new XElement("album", new XAttribute("position", 1), new XElement("artist", t.Artist), new XElement("title", t.Album ?? ""), images)
                    : null);
        }

        XElement Scrobble(Dictionary<string, string> p, bool nowPlaying)
        {
            CheckKey(p); CheckSignature(p);
            var sk = Server.Get(p, "sk");
            var user = d.LastFmUsers.FirstOrDefault(u => SessionKey(u) == sk);
            if (user == null) throw new LfmError(9, "Invalid session key - Please re-authenticate");
            // Either artist/track/timestamp or the batch form artist[i]/track[i]/timestamp[i].
            var suffixes = new[] { "" }.Concat(Enumerable.Range(0, 50).Select(i => "[" + i + "]"))
                .Where(sfx => Server.Get(p, "artist" + sfx) != null || Server.Get(p, "track" + sfx) != null).ToList();
            if (suffixes.Count == 0) throw new LfmError(6, "Invalid parameters - Your request is missing a required parameter");
            var result = new List<XElement>();
            foreach (var sfx in suffixes)
            {
                var s = new Scrobble
                {
                    User = user.Name, Artist = Required(p, "artist" + sfx), Track = Required(p, "track" + sfx),
                    Album = Server.Get(p, "album" + sfx), Timestamp = nowPlaying ? null : Required(p, "timestamp" + sfx), NowPlaying = nowPlaying
                };
                d.Scrobbles.Add(s);
                result.Add(new XElement(nowPlaying ? "nowplaying" : "scrobble",
                    C("track", s.Track), C("artist", s.Artist), C("album", s.Album ?? ""), C("albumArtist", ""),
                    nowPlaying ? null : new XElement("timestamp", s.Timestamp), new XElement("ignoredMessage", new XAttribute("code", 0))));
            }
            return nowPlaying ? result[0]
                : new XElement("scrobbles", new XAttribute("accepted", result.Count), new XAttribute("ignored", 0), result);
        }

        static XElement C(string name, string value) => new XElement(name, new XAttribute("corrected", 0), value);

        string SessionKey(LastFmUser u) => u.SessionKey ?? Md5(Encoding.UTF8, "session" + u.Name + d.LastFmSecret);

        void CheckKey(Dictionary<string, string> p)
        {
            if (d.LastFmApiKey == null || Server.Get(p, "api_key") != d.LastFmApiKey)
                throw new LfmError(10, "Invalid API key - You must be granted a valid key by last.fm");
        }

        /// <summary>api_sig = md5(sorted name+value pairs, then the secret); the program hashes with Encoding.Default, so accept that and UTF-8.</summary>
        void CheckSignature(Dictionary<string, string> p)
        {
            var text = string.Concat(p.Where(kv => kv.Key != "api_sig" && kv.Key != "format" && kv.Key != "callback")
                                      .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + kv.Value)) + d.LastFmSecret;
            var sig = (Server.Get(p, "api_sig") ?? "").ToLowerInvariant();
            if (sig != Md5(Encoding.UTF8, text) && sig != Md5(Encoding.Default, text))
                throw new LfmError(13, "Invalid method signature supplied");
        }

        static string Required(Dictionary<string, string> p, string name)
        {
            var v = Server.Get(p, name);
            if (string.IsNullOrEmpty(v)) throw new LfmError(6, "Invalid parameters - Your request is missing a required parameter: " + name);
            return v;
        }

        static string Md5(Encoding enc, string s)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(enc.GetBytes(s)).Select(b => b.ToString("x2")));
        }
    }
}
