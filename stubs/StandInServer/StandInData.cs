// Stand-in data for the servers VK Songs and its Updater talk to (the VK API, Last.fm, the update site,
// the Xbox Music catalog), none of which can be reached here: everything the stand-in server answers is
// kept in memory in these classes, loaded from an XML data file (format in README.md). Requests that change
// data (audio.add/delete/edit, wall.post, groups.join, audio.setBroadcast, track.scrobble, ...) change these
// lists, so tests can read them. Lock the StandInData object while reading if requests may be in flight.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace StandInServer
{
    /// <summary>A user or a group: error codes answered when its audio, albums or wall are read (0 = none).</summary>
    public class VkOwner { public long Id; public string Photo50, Photo100, Photo200; public int Error, AudioError, AlbumsError, WallError; }

    public class VkUser : VkOwner
    {
        public string FirstName, LastName, Token, Deactivated;
    }

    public class VkGroup : VkOwner
    {
        public string Name, ScreenName, Type; public int IsClosed;
        public List<long> Members = new List<long>();
    }

    public class VkAudio
    {
        public long Id, OwnerId, LyricsId, AlbumId; public int Duration, GenreId, Popular; public bool NoSearch;
        public string Artist, Title, Url;
        public List<long> RecommendedFor = new List<long>();
        public VkAudio Clone() { var a = (VkAudio)MemberwiseClone(); a.RecommendedFor = new List<long>(); return a; }
    }

    public class VkAlbum { public long Id, OwnerId; public string Title; public int Error; }

    public class VkPost
    {
        public long Id, OwnerId, FromId, Date; public string Text;
        /// <summary>"audio{owner}_{id}" for an audio, anything else is kept as a link.</summary>
        public List<string> Attachments = new List<string>();
        public List<VkPost> CopyHistory = new List<VkPost>();
    }

    public class Friendship { public long UserId, FriendId; }
    public class Fave { public long UserId, OwnerId, PostId; }
    public class Broadcast { public long UserId; public string Audio; public DateTime Time; }
    public class Visit { public long UserId; public DateTime Time; }
    public class LastFmUser { public string Name, Password, SessionKey; }
    public class LastFmTrack { public string Artist, Name, Album, ImageSmall; }
    public class Scrobble { public string User, Artist, Track, Timestamp; }
    public class XboxArtist { public string Name, ImageUrl; }

    public class UpdateInfo
    {
        public string Version, DownloadPageUrl, NewCheckUrl, Download, Md5, ArchiveName;   // null = not given
        public byte[] ArchiveBytes;
    }

    public class StandInData
    {
        public List<VkUser> Users = new List<VkUser>();
        public List<VkGroup> Groups = new List<VkGroup>();
        public List<VkAudio> Audios = new List<VkAudio>();
        public List<VkAlbum> Albums = new List<VkAlbum>();
        public Dictionary<long, string> Lyrics = new Dictionary<long, string>();
        public List<Friendship> Friends = new List<Friendship>();
        public List<VkPost> Posts = new List<VkPost>();
        public List<Fave> Faves = new List<Fave>();
        public List<Broadcast> Broadcasts = new List<Broadcast>();
        public List<Visit> Visits = new List<Visit>();
        public string LastFmApiKey, LastFmSecret;
        public List<LastFmUser> LastFmUsers = new List<LastFmUser>();
        public List<LastFmTrack> LastFmTracks = new List<LastFmTrack>();
        public List<Scrobble> Scrobbles = new List<Scrobble>();
        public UpdateInfo Updates = new UpdateInfo();
        public List<XboxArtist> Artists = new List<XboxArtist>();

        static string S(XElement e, string n) => (string)e.Attribute(n);
        static long L(XElement e, string n) { long v; return long.TryParse(S(e, n), out v) ? v : 0; }
        static int I(XElement e, string n) { int v; return int.TryParse(S(e, n), out v) ? v : 0; }
        static List<long> Ids(string s) =>
            (s ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();

        public static StandInData Load(string path)
        {
            var root = XDocument.Load(path).Root;
            var d = new StandInData();
            foreach (var e in root.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "user":
                        d.Users.Add(new VkUser
                        {
                            Id = L(e, "id"), FirstName = S(e, "first_name") ?? "", LastName = S(e, "last_name") ?? "",
                            Photo50 = S(e, "photo_50"), Photo100 = S(e, "photo_100"),
                            Photo200 = S(e, "photo_200"), Token = S(e, "token"), Deactivated = S(e, "deactivated"),
                            Error = I(e, "error"), AudioError = I(e, "audio_error"), AlbumsError = I(e, "albums_error"), WallError = I(e, "wall_error")
                        });
                        break;
                    case "group":
                        d.Groups.Add(new VkGroup
                        {
                            Id = Math.Abs(L(e, "id")), Name = S(e, "name") ?? "", ScreenName = S(e, "screen_name"),
                            Type = S(e, "type") ?? "group", IsClosed = I(e, "is_closed"), Photo50 = S(e, "photo_50"),
                            Photo100 = S(e, "photo_100"), Photo200 = S(e, "photo_200"), Members = Ids(S(e, "members")),
                            Error = I(e, "error"), AudioError = I(e, "audio_error"), AlbumsError = I(e, "albums_error"), WallError = I(e, "wall_error")
                        });
                        break;
                    case "audio":
                        d.Audios.Add(new VkAudio
                        {
                            Id = L(e, "id"), OwnerId = L(e, "owner_id"), Artist = S(e, "artist") ?? "", Title = S(e, "title") ?? "",
                            Duration = I(e, "duration"), Url = S(e, "url") ?? "", LyricsId = L(e, "lyrics_id"),
                            GenreId = I(e, "genre_id"), AlbumId = L(e, "album_id"), NoSearch = I(e, "no_search") != 0,
                            Popular = I(e, "popular"), RecommendedFor = Ids(S(e, "recommended_for"))
                        });
                        break;
                    case "album":
                        d.Albums.Add(new VkAlbum { Id = L(e, "id"), OwnerId = L(e, "owner_id"), Title = S(e, "title") ?? "", Error = I(e, "error") });
                        break;
                    case "lyrics":
                        d.Lyrics[L(e, "id")] = e.Value;
                        break;
                    case "friend":
                        d.Friends.Add(new Friendship { UserId = L(e, "user_id"), FriendId = L(e, "friend_id") });
                        break;
                    case "post":
                        d.Posts.Add(LoadPost(e));
                        break;
                    case "fave":
                        var p = (S(e, "post") ?? "").Split('_');
                        d.Faves.Add(new Fave { UserId = L(e, "user_id"), OwnerId = long.Parse(p[0]), PostId = long.Parse(p[1]) });
                        break;
                    case "lastfm":
                        d.LastFmApiKey = S(e, "api_key"); d.LastFmSecret = S(e, "secret");
                        foreach (var u in e.Elements("user"))
                            d.LastFmUsers.Add(new LastFmUser { Name = S(u, "name"), Password = S(u, "password") ?? "", SessionKey = S(u, "session_key") });
                        foreach (var t in e.Elements("track"))
                            d.LastFmTracks.Add(new LastFmTrack
                            {
                                Artist = S(t, "artist") ?? "", Name = S(t, "name") ?? "", Album = S(t, "album"), ImageSmall = S(t, "image_small")
                            });
                        break;
                    case "updates":
                        var up = d.Updates;
                        up.Version = S(e, "version"); up.DownloadPageUrl = S(e, "download_page_url");
                        up.NewCheckUrl = S(e, "new_check_url"); up.Download = S(e, "download"); up.Md5 = S(e, "md5");
                        var inline = e.Element("archive");
                        if (inline != null)
                        {
                            up.ArchiveName = S(inline, "name") ?? "updates.zip";
                            up.ArchiveBytes = Convert.FromBase64String(inline.Value.Trim());
                        }
                        if (up.Md5 == null && up.ArchiveBytes != null)
                            using (var md5 = MD5.Create())
                                up.Md5 = string.Concat(md5.ComputeHash(up.ArchiveBytes).Select(b => b.ToString("x2")));
                        if (up.Download == null && up.ArchiveName != null) up.Download = "{base}updates/" + up.ArchiveName;
                        break;
                    case "artist":
                        d.Artists.Add(new XboxArtist { Name = S(e, "name") ?? "", ImageUrl = S(e, "image_url") ?? "" });
                        break;
                }
            }
            return d;
        }

        static VkPost LoadPost(XElement e)
        {
            var post = new VkPost { Id = L(e, "id"), OwnerId = L(e, "owner_id"), Text = S(e, "text") ?? "", Date = L(e, "date") };
            post.FromId = e.Attribute("from_id") != null ? L(e, "from_id") : post.OwnerId;
            foreach (var a in e.Elements("attachment"))
                post.Attachments.Add(S(a, "audio") != null ? "audio" + S(a, "audio") : S(a, "link") ?? a.Value);
            foreach (var c in e.Elements("copy_history")) post.CopyHistory.Add(LoadPost(c));
            return post;
        }

        // ---- look-ups used by the handlers ----
        public VkUser UserByToken(string token) =>
            string.IsNullOrEmpty(token) ? null : Users.FirstOrDefault(u => u.Token == token);
        public VkUser User(long id) => Users.FirstOrDefault(u => u.Id == id);
        /// <summary>
        /// VK gives groups negative ids; here groups are stored with positive ids and looked up by
        /// absolute value, so both -5 and 5 find group 5, whereas on VK a positive id names a user.
        /// </summary>
        public VkGroup Group(long id) => Groups.FirstOrDefault(g => g.Id == Math.Abs(id));
        public VkAudio Audio(long ownerId, long id) => Audios.FirstOrDefault(a => a.OwnerId == ownerId && a.Id == id);
        public VkAudio AudioRef(string ownerUnderscoreId)
        {
            var p = ownerUnderscoreId.Split('_'); long o, i;
            return p.Length == 2 && long.TryParse(p[0], out o) && long.TryParse(p[1], out i) ? Audio(o, i) : null;
        }
        public IEnumerable<long> FriendIds(long userId) =>
            Friends.Where(f => f.UserId == userId).Select(f => f.FriendId)
                   .Concat(Friends.Where(f => f.FriendId == userId).Select(f => f.UserId)).Distinct();
    }
}
