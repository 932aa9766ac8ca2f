// Stand-in for the VK API (api.vk.com/method), which can't be reached here: answers the methods VK Songs
// calls from the in-memory StandInData. "<name>.xml" answers XML shaped the way the program's parsers read
// it, "<name>" answers JSON. The access_token names the calling user; without a known token every method
// answers error 5.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace StandInServer
{
    class VkApi
    {
        class VkError : Exception { public int Code; public VkError(int code) { Code = code; } }
        class Num { }   // marks a numeric leaf for the JSON form

        readonly StandInData d;
        public VkApi(StandInData data) { d = data; }

        public Reply Call(string name, Dictionary<string, string> p, bool xml)
        {
            try
            {
                var me = d.UserByToken(Server.Get(p, "access_token"));
                if (me == null) throw new VkError(5);
                var r = Dispatch(name.ToLowerInvariant(), p, me);
                return xml ? Reply.Xml(r) : Reply.Json("{\"response\":" + Json(r) + "}");
            }
            catch (VkError e)
            {
                // Errors carry only error_code here; VK's error object also has error_msg and
                // request_params.
                var err = new XElement("error", N("error_code", e.Code));
                return xml ? Reply.Xml(err) : Reply.Json("{\"error\":" + Json(err) + "}");
            }
        }

        XElement Dispatch(string name, Dictionary<string, string> p, VkUser me)
        {
            Func<string, string> s = k => Server.Get(p, k);
            switch (name)
            {
                case "audio.get":
                {
                    long owner = Id(s("owner_id"), me.Id), album = Id(s("album_id"), 0);
                    CheckOwner(owner, me, "audio");
                    var al = d.Albums.FirstOrDefault(a => a.Id == album && a.OwnerId == owner);
                    if (al != null && al.Error != 0) throw new VkError(al.Error);
                    var list = d.Audios.Where(a => a.OwnerId == owner && (album == 0 || a.AlbumId == album)).ToList();
                    return Listing(list.Count, Page(list, p, 6000).Select(AudioEl));
                }
                case "audio.search":
                {
                    var words = (s("q") ?? "").ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    IEnumerable<VkAudio> found = d.Audios.Where(a => (!a.NoSearch || a.OwnerId == me.Id)
                        && words.All(w => (a.Artist + " " + a.Title).ToLowerInvariant().Contains(w)));
                    // Only sort=2 reorders results here (smallest positive Popular first, unranked
                    // last); any other sort value keeps the stored order, where VK sorts by
                    // duration or by date.
                    if (s("sort") == "2") found = found.OrderByDescending(a => a.Popular > 0 ? 1.0 / a.Popular : 0);
                    var list = found.ToList();
                    return Listing(list.Count, Page(list, p, 30).Select(AudioEl));
                }
                case "audio.getalbums":
                {
                    long owner = Id(s("owner_id"), me.Id);
                    CheckOwner(owner, me, "albums");
                    var list = d.Albums.Where(a => a.OwnerId == owner).ToList();
                    return Listing(list.Count, Page(list, p, 50).Select(a =>
                        new XElement("album", N("id", a.Id), N("owner_id", a.OwnerId), new XElement("title", a.Title))));
                }
                case "audio.getpopular":
                {
                    int genre = (int)Id(s("genre_id"), 0);
                    var list = d.Audios.Where(a => a.Popular > 0 && (genre == 0 || a.GenreId == genre)).OrderBy(a => a.Popular).ToList();
                    return List("response", Page(list, p, 100).Select(AudioEl));
                }
                case "audio.getrecommendations":
                {
                    long user = Id(s("user_id"), me.Id);
                    var list = d.Audios.Where(a => a.RecommendedFor.Contains(user)).ToList();
                    return Listing(list.Count, Page(list, p, 100).Select(AudioEl));
                }
                case "audio.getlyrics":
                {
                    long id = Id(Required(p, "lyrics_id"), 0); string text;
                    if (!d.Lyrics.TryGetValue(id, out text)) throw new VkError(100);
                    return new XElement("response", new XElement("lyrics", N("lyrics_id", id), new XElement("text", text)));
                }
                case "audio.add":
                {
                    var src = d.Audio(Id(Required(p, "owner_id"), 0), Id(Required(p, "audio_id"), 0));
                    if (src == null) throw new VkError(100);
                    var copy = src.Clone();
                    copy.Id = d.Audios.Select(a => a.Id).DefaultIfEmpty(0).Max() + 1;
                    copy.OwnerId = me.Id; copy.AlbumId = 0; copy.Popular = 0; copy.NoSearch = false;
                    d.Audios.Insert(0, copy);
                    return N("response", copy.Id);
                }
                case "audio.delete":
                {
                    var a = OwnAudio(p, me);
                    d.Audios.Remove(a);
                    return N("response", 1);
                }
                case "audio.edit":
                {
                    var a = OwnAudio(p, me);
                    if (s("artist") != null) a.Artist = s("artist");
                    if (s("title") != null) a.Title = s("title");
                    if (!string.IsNullOrEmpty(s("genre_id"))) a.GenreId = (int)Id(s("genre_id"), a.GenreId);
                    if (!string.IsNullOrEmpty(s("no_search"))) a.NoSearch = s("no_search") == "1";
                    var text = s("text");
                    if (text == "") a.LyricsId = 0;
                    else if (text != null)
                    {
                        if (a.LyricsId == 0)
                            a.LyricsId = d.Lyrics.Keys.Concat(d.Audios.Select(x => x.LyricsId)).DefaultIfEmpty(0).Max() + 1;
                        d.Lyrics[a.LyricsId] = text;
                    }
                    return N("response", a.LyricsId);
                }
                case "audio.setbroadcast":
                {
                    // Each call is only recorded and answered with the caller's id; target_ids is
                    // never read, so a broadcast meant for a group is answered as if set on the
                    // caller's own page.
                    d.Broadcasts.Add(new Broadcast { UserId = me.Id, Audio = s("audio") ?? "", Time = DateTime.UtcNow });
                    return List("response", new[] { N("id", me.Id) });
                }
                case "friends.get":
                {
                    long user = Id(s("user_id"), me.Id);
                    var fields = Fields(s("fields"));
                    var list = d.FriendIds(user).Select(d.User).Where(u => u != null).ToList();
                    if (s("order") == "name") list = list.OrderBy(u => u.FirstName).ThenBy(u => u.LastName).ToList();
                    return Listing(list.Count, Page(list, p, 5000).Select(u => UserEl(u, fields)));
                }
                case "groups.get":
                {
                    long user = Id(s("user_id"), me.Id);
                    var list = d.Groups.Where(g => g.Members.Contains(user)).ToList();
                    return Listing(list.Count, Page(list, p, 1000).Select(GroupEl));
                }
                case "groups.join":
                {
                    var g = d.Group(Id(Required(p, "group_id"), 0));
                    if (g == null) throw new VkError(125);
                    if (g.IsClosed == 2 && !g.Members.Contains(me.Id)) throw new VkError(15);
                    if (!g.Members.Contains(me.Id)) g.Members.Add(me.Id);
                    return N("response", 1);
                }
                case "groups.ismember":
                {
                    var g = d.Group(Id(Required(p, "group_id"), 0));
                    if (g == null) throw new VkError(125);
                    return N("response", g.Members.Contains(Id(s("user_id"), me.Id)) ? 1 : 0);
                }
                case "newsfeed.get":
                {
                    var sources = new HashSet<long>(d.FriendIds(me.Id).Concat(d.Groups.Where(g => g.Members.Contains(me.Id)).Select(g => -g.Id)));
                    var posts = d.Posts.Where(x => sources.Contains(x.OwnerId)).OrderByDescending(x => x.Date).ThenByDescending(x => x.Id).ToList();
                    var page = Page(posts, p, 50).ToList();
                    var owners = page.SelectMany(x => new[] { x.OwnerId, x.FromId }).Distinct().ToList();
                    // next_from is always empty, so the feed never offers a further page, whereas
                    // VK fills it in when more posts exist.
                    return new XElement("response",
                        List("items", page.Select(x => PostEl(x, true))),
                        List("profiles", owners.Where(o => o > 0).Select(d.User).Where(u => u != null).Select(u => UserEl(u, Fields("photo_50,photo_100")))),
                        List("groups", owners.Where(o => o < 0).Select(d.Group).Where(g => g != null).Select(GroupEl)),
                        new XElement("next_from", ""));
                }
                case "fave.getposts":
                {
                    var list = d.Faves.Where(f => f.UserId == me.Id)
                        .Select(f => d.Posts.FirstOrDefault(x => x.OwnerId == f.OwnerId && x.Id == f.PostId)).Where(x => x != null).ToList();
                    return Listing(list.Count, Page(list, p, 50).Select(x => PostEl(x, false)));
                }
                case "wall.get":
                {
                    long owner = Id(s("owner_id"), me.Id);
                    CheckOwner(owner, me, "wall");
                    var list = d.Posts.Where(x => x.OwnerId == owner).OrderByDescending(x => x.Date).ThenByDescending(x => x.Id).ToList();
                    return Listing(list.Count, Page(list, p, 20).Select(x => PostEl(x, false)));
                }
                case "wall.post":
                {
                    // No right to post on owner_id is checked here: any user or group wall takes
                    // the post, where VK refuses walls the caller may not post on.
                    long owner = Id(s("owner_id"), me.Id);
                    string message = s("message") ?? "", attachments = s("attachments") ?? "";
                    if (message == "" && attachments == "") throw new VkError(100);
                    var post = new VkPost
                    {
                        Id = d.Posts.Where(x => x.OwnerId == owner).Select(x => x.Id).DefaultIfEmpty(0).Max() + 1,
                        OwnerId = owner, FromId = me.Id, Text = message,
                        Date = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
                        Attachments = attachments.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList()
                    };
                    d.Posts.Add(post);
                    return new XElement("response", N("post_id", post.Id));
                }
                case "users.get":
                {
                    var fields = Fields(s("fields"));
                    var ids = (s("user_ids") ?? me.Id.ToString()).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var users = ids.Select(i => d.Users.FirstOrDefault(u => u.Id.ToString() == i.Trim())).ToList();
                    if (users.Count == 0 || users.Any(u => u == null)) throw new VkError(113);
                    return List("response", users.Select(u => UserEl(u, fields)));
                }
                case "stats.trackvisitor":
                    d.Visits.Add(new Visit { UserId = me.Id, Time = DateTime.UtcNow });
                    return N("response", 1);
                default:
                    throw new VkError(3);
            }
        }

        // ---- checks ----
        void CheckOwner(long owner, VkUser me, string kind)
        {
            VkOwner o = owner > 0 ? (VkOwner)d.User(owner) : d.Group(owner);
            if (o == null) return;
            var g = o as VkGroup;
            bool closed = g != null && g.IsClosed != 0 && !g.Members.Contains(me.Id);
            int code = o.Error != 0 ? o.Error
                : kind == "audio" ? (o.AudioError != 0 ? o.AudioError : closed ? 201 : 0)
                : kind == "albums" ? (o.AlbumsError != 0 ? o.AlbumsError : o.AudioError != 0 ? o.AudioError : closed ? 200 : 0)
                : (o.WallError != 0 ? o.WallError : closed ? 15 : 0);
            if (code != 0) throw new VkError(code);
        }

        void CheckMember(long groupOwnerId, VkUser me)
        {
            var g = d.Group(groupOwnerId);
            if (g == null) throw new VkError(125);
            if (!g.Members.Contains(me.Id)) throw new VkError(15);
        }

        VkAudio OwnAudio(Dictionary<string, string> p, VkUser me)
        {
            long owner = Id(Required(p, "owner_id"), 0);
            // Membership alone is enough to delete or edit a group's audio here; VK requires
            // management rights in the group.
            if (owner < 0) CheckMember(owner, me);
            else if (owner != me.Id) throw new VkError(15);
            var a = d.Audio(owner, Id(Required(p, "audio_id"), 0));
            if (a == null) throw new VkError(100);
            return a;
        }

        static string Required(Dictionary<string, string> p, string name)
        {
            var v = Server.Get(p, name);
            if (string.IsNullOrEmpty(v)) throw new VkError(100);
            return v;
        }

        static long Id(string s, long def)
        {
            if (string.IsNullOrEmpty(s)) return def;
            long v; if (long.TryParse(s.Trim(), out v)) return v;
            throw new VkError(100);
        }

        /// <summary>
        /// Pages always start at the first item: offset is never read, unlike VK, so asking for a
        /// later page returns the first one again, and count is taken as sent, with no upper cap.
        /// </summary>
        static IEnumerable<T> Page<T>(List<T> list, Dictionary<string, string> p, int defaultCount) =>
            list.Take((int)Id(Server.Get(p, "count"), defaultCount));

        static HashSet<string> Fields(string s) =>
            new HashSet<string>((s ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()));

        // ---- shapes ----
        static XElement N(string name, long v) { var e = new XElement(name, v); e.AddAnnotation(new Num()); return e; }
        static XElement List(string name, IEnumerable<XElement> items) => new XElement(name, new XAttribute("list", "true"), items);
        static XElement Opt(string name, string v) => string.IsNullOrEmpty(v) ? null : new XElement(name, v);

        /// <summary>&lt;response&gt;&lt;count/&gt;&lt;items list="true"&gt;…</summary>
        static XElement Listing(int count, IEnumerable<XElement> items) => new XElement("response", N("count", count), List("items", items));

        static XElement AudioEl(VkAudio a) => new XElement("audio",
            N("id", a.Id), N("owner_id", a.OwnerId),
            new XElement("artist", a.Artist), new XElement("title", a.Title), N("duration", a.Duration), new XElement("url", a.Url),
            a.LyricsId != 0 ? N("lyrics_id", a.LyricsId) : null, a.AlbumId != 0 ? N("album_id", a.AlbumId) : null,
            a.GenreId != 0 ? N("genre_id", a.GenreId) : null, a.NoSearch ? N("no_search", 1) : null);

        static XElement UserEl(VkUser u, HashSet<string> fields) => new XElement("user",
            N("id", u.Id), new XElement("first_name", u.FirstName), new XElement("last_name", u.LastName), Opt("deactivated", u.Deactivated),
            fields.Contains("photo_50") ? new XElement("photo_50", u.Photo50 ?? "") : null,
            fields.Contains("photo_100") ? new XElement("photo_100", u.Photo100 ?? u.Photo50 ?? "") : null,
            fields.Contains("photo_200") ? new XElement("photo_200", u.Photo200 ?? u.Photo100 ?? u.Photo50 ?? "") : null);

        static XElement GroupEl(VkGroup g) => new XElement("group",
            N("id", g.Id), new XElement("name", g.Name), new XElement("screen_name", g.ScreenName ?? "club" + g.Id),
            N("is_closed", g.IsClosed), new XElement("type", g.Type), new XElement("photo_50", g.Photo50 ?? ""),
            new XElement("photo_100", g.Photo100 ?? g.Photo50 ?? ""), new XElement("photo_200", g.Photo200 ?? g.Photo100 ?? g.Photo50 ?? ""));

        XElement PostEl(VkPost x, bool newsItem)
        {
            var atts = x.Attachments.Select(AttachmentEl).Where(a => a != null).ToList();
            return new XElement(newsItem ? "item" : "post",
                newsItem ? new[] { new XElement("type", "post"), N("source_id", x.OwnerId), N("date", x.Date), N("post_id", x.Id) }
                         : new[] { N("id", x.Id), N("from_id", x.FromId), N("owner_id", x.OwnerId), N("date", x.Date) },
                new XElement("post_type", "post"), new XElement("text", x.Text),
                atts.Count > 0 ? List("attachments", atts) : null,
                x.CopyHistory.Count > 0 ? List("copy_history", x.CopyHistory.Select(c => PostEl(c, false))) : null);
        }

        XElement AttachmentEl(string att)
        {
            if (att.StartsWith("audio", StringComparison.Ordinal))
            {
                var a = d.AudioRef(att.Substring(5));
                return a == null ? null : new XElement("attachment", new XElement("type", "audio"), AudioEl(a));
            }
            return new XElement("attachment", new XElement("type", "link"), new XElement("link", new XElement("url", att), new XElement("title", att)));
        }

        /// <summary>The JSON form of a response element: list="true" → array, children → object, leaf → number or string.</summary>
        static string Json(XElement e)
        {
            if ((string)e.Attribute("list") == "true") return "[" + string.Join(",", e.Elements().Select(Json)) + "]";
            if (e.HasElements) return "{" + string.Join(",", e.Elements().Select(c => Str(c.Name.LocalName) + ":" + Json(c))) + "}";
            return e.Annotation<Num>() != null ? e.Value : Str(e.Value);
        }

        static string Str(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (var c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default: if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
                }
            return sb.Append('"').ToString();
        }
    }
}
