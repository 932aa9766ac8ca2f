// Stand-in for the Last.fm web service (ws.audioscrobbler.com/2.0/?method=...), which can't be reached here:
// auth.getMobileSession, track.getInfo and track.scrobble, checked against the data file's api key, shared
// secret (api_sig) and users, answered as <lfm status="ok|failed">. Scrobbles are recorded in StandInData.Scrobbles.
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
        class LfmError : Exception { public int Code; public LfmError(int code) { Code = code; } }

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
                    case "track.scrobble": body = Scrobble(p); break;
                    default: throw new LfmError(3);
                }
                return Reply.Xml(new XElement("lfm", new XAttribute("status", "ok"), body));
            }
            catch (LfmError e)
            {
                return Reply.Xml(new XElement("lfm", new XAttribute("status", "failed"), new XElement("error", new XAttribute("code", e.Code))), 400);
            }
        }

        XElement GetMobileSession(Dictionary<string, string> p)
        {
            CheckKey(p); CheckSignature(p);
            string name = Server.Get(p, "username") ?? "", password = Server.Get(p, "password") ?? "";
            var user = d.LastFmUsers.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (user == null) throw new LfmError(4);
            return new XElement("session", new XElement("name", user.Name), new XElement("key", user.SessionKey), new XElement("subscriber", 0));
        }

        XElement GetInfo(Dictionary<string, string> p)
        {
            CheckKey(p);
            string artist = Required(p, "artist").Trim(), track = Required(p, "track").Trim();
            var t = d.LastFmTracks.FirstOrDefault(x => string.Equals(x.Artist.Trim(), artist, StringComparison.OrdinalIgnoreCase)
                                                     && string.Equals(x.Name.Trim(), track, StringComparison.OrdinalIgnoreCase));
            if (t == null) throw new LfmError(6);
            return new XElement("track", new XElement("name", t.Name), new XElement("artist", new XElement("name", t.Artist)),
                t.Album != null || t.ImageSmall != null
                    ? new XElement("album", new XAttribute("position", 1), new XElement("artist", t.Artist), new XElement("title", t.Album ?? ""),
                        t.ImageSmall != null ? new XElement("image", new XAttribute("size", "small"), t.ImageSmall) : null)
                    : null);
        }

        /// <summary>
        /// Unlike Last.fm, whose track.scrobble answers with a scrobbles element counting accepted
        /// and ignored plays, a successful scrobble here returns null, so the reply is an empty lfm
        /// element with status ok.
        /// </summary>
        XElement Scrobble(Dictionary<string, string> p)
        {
            CheckKey(p); CheckSignature(p);
            var sk = Required(p, "sk");
            var user = d.LastFmUsers.FirstOrDefault(u => u.SessionKey == sk);
            if (user == null) throw new LfmError(9);
            d.Scrobbles.Add(new Scrobble { User = user.Name, Artist = Required(p, "artist"), Track = Required(p, "track"), Timestamp = Required(p, "timestamp") });
            return null;
        }

        void CheckKey(Dictionary<string, string> p)
        {
            if (d.LastFmApiKey == null || Server.Get(p, "api_key") != d.LastFmApiKey)
                throw new LfmError(10);
        }

        /// <summary>api_sig = md5(sorted name+value pairs, then the secret), the text taken as UTF-8, as the program hashes it.</summary>
        void CheckSignature(Dictionary<string, string> p)
        {
            // Every parameter but api_sig goes into the hash, whereas Last.fm also leaves format
            // and callback out, so a request carrying either of those fails here with code 13.
            var text = string.Concat(p.Where(kv => kv.Key != "api_sig")
                                      .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + kv.Value)) + d.LastFmSecret;
            using (var md5 = MD5.Create())
                if (Server.Get(p, "api_sig") != string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2"))))
                    throw new LfmError(13);
        }

        static string Required(Dictionary<string, string> p, string name)
        {
            var v = Server.Get(p, name);
            if (string.IsNullOrEmpty(v)) throw new LfmError(6);
            return v;
        }
    }
}
