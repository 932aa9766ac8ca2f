/*
 * Turns XML replies from the API into model objects: lists of Audio, Album, Friend and Group, or a
 * single User. Each parser loads the whole string with XDocument.Parse, walks the root's children,
 * and descends to the elements that hold items, copying known child element values into a fresh
 * model by name and ignoring unknown names. Every list parser also hands the text of an error_code
 * element to VKError.Error. Values stay strings except duration, which Audio reformats when
 * assigned. The parsers share no state; each call builds and returns a new result.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using VK_Songs.VKAPI.Model;

namespace VK_Songs.VKAPI
{
    static class Parsers
    {
        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// Возможные ответы для документов.
        /// audio.search. audio.get, audio.getPlaylist.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Audio>.</returns>
        public static List<Model.Audio> MusicResponceParser(string responseString)
        {
            // XDocument.Parse throws XmlException on empty or malformed text; nothing here catches
            // it, so the exception reaches the caller, as in every parser below.
            XDocument doc = XDocument.Parse(responseString);
            List<Model.Audio> Audios = new List<Model.Audio>();
            
            // Audio elements are looked for exactly two levels below the root: root, then a
            // container element, then audio. Items nested deeper or placed directly under the root
            // are not found; PopularResponceParse handles the flatter shape.
            foreach (XElement elem in doc.Root.Elements())
            {
                // Compared as an XName, so only an unprefixed element named error_code matches,
                // case-sensitively. Its text goes to VKError.Error; if that call returns, the loop
                // goes on and scans the same element's children.
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                // Every root child is searched the same way whatever its name, so audio under any
                // container element is collected.
                foreach (XElement childElem in elem.Elements())
                {
                    // Only children named audio become items; siblings such as a count element are
                    // skipped, so the list length equals the number of audio elements found.
                    if (childElem.Name.ToString() == "audio")
                    {
                        Model.Audio audio = new Model.Audio();
                        // Fields can arrive in any order. A missing field leaves its property
                        // null; if a name appears twice, the later value overwrites the earlier.
                        foreach (XElement audioElem in childElem.Elements())
                        {
                            switch (audioElem.Name.ToString())
                            {
                                case "id":
                                    audio.Id = audioElem.Value;
                                    break;
                                case "owner_id":
                                    audio.OwnerId = audioElem.Value;
                                    break;
                                case "artist":
                                    audio.Artist = audioElem.Value;
                                    break;
                                case "title":
                                    audio.Title = audioElem.Value;
                                    break;
                                case "duration":
                                    // The Duration setter turns seconds into clock text, so 245 is
                                    // stored as 4:05. Non-numeric text throws FormatException from
                                    // there, which aborts the whole parse and discards the items
                                    // collected so far.
                                    audio.Duration = audioElem.Value;
                                    break;
                                case "url":
                                    audio.Url = audioElem.Value;
                                    break;
                                case "lyrics_id":
                                    audio.LyricsId = audioElem.Value;
                                    break;
                                case "genre_id":
                                    audio.GenreId = audioElem.Value;
                                    break;
                                case "no_search":
                                    audio.NoSearch = audioElem.Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Items are appended in document order, so the list keeps the order the
                        // reply used.
                        Audios.Add(audio);
                    }
                }
            }

            // An empty list, never null, comes back when no audio elements are present.
            return Audios;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// Возможный ответ для документа.
        /// newsfeed.getRecommended, wall.get(Аудиозаписи из новостной ленты и на стене друга).
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Audio>.</returns>
        public static List<Model.Audio> WallOrNewsMusicResponceParser(string responseString)
        {
            // Walks posts rather than a flat audio list: root, container, post, then the post's
            // fields, where audio sits inside attachments, or inside copy_history for reposts.
            XDocument doc = XDocument.Parse(responseString);
            List<Model.Audio> Audios = new List<Model.Audio>();

            foreach (XElement elem in doc.Root.Elements())
            {
                // Error handling mirrors MusicResponceParser: the error_code text goes to
                // VKError.Error, then scanning continues.
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                // Each child of the container is treated as a post; children that are not posts
                // simply hold no matching fields and add nothing.
                foreach (XElement postsElem in elem.Elements())
                {
                    // Each post's direct fields are examined; only copy_history and attachments
                    // lead anywhere, and both may occur in one post.
                    foreach (XElement attachmentsElem in postsElem.Elements())
                    {
                        //для репостов.
                        if (attachmentsElem.Name == "copy_history")
                        {
                            // Each child of copy_history is one copied post. Its attachments are
                            // searched with the same rules as the post's own, so audio shared
                            // through a repost chain lands in the same flat list.
                            foreach (XElement copyHistoryElem in attachmentsElem.Elements())
                            {
                                foreach (XElement copyElem in copyHistoryElem.Elements())
                                {
                                    // Only the copied post's attachments element is read; its
                                    // text, ids and other fields are ignored.
                                    switch (copyElem.Name.ToString())
                                    {
                                        case "attachments":
                                            // Each child here is one attachment, whose own
                                            // children are its type marker and its media element.
                                            foreach (XElement attachmentElem in copyElem.Elements())
                                            {
                                                foreach (XElement audioElem in attachmentElem.Elements())
                                                {
                                                    if (audioElem.Name != "type" || audioElem.Value == "audio")
                                                    {
                                                        // An Audio is built only from a child element named
                                                        // audio, so photo, video or other attachments add
                                                        // nothing even when they share the same attachments
                                                        // list.
                                                        if (audioElem.Name == "audio")
                                                        {
                                                            Model.Audio audio = new Model.Audio();
                                                            foreach (XElement audioChildElem in audioElem.Elements())
                                                            {
                                                                switch (audioChildElem.Name.ToString())
                                                                {
                                                                    case "id":
                                                                        audio.Id = audioChildElem.Value;
                                                                        break;
                                                                    case "owner_id":
                                                                        audio.OwnerId = audioChildElem.Value;
                                                                        break;
                                                                    case "artist":
                                                                        audio.Artist = audioChildElem.Value;
                                                                        break;
                                                                    case "title":
                                                                        audio.Title = audioChildElem.Value;
                                                                        break;
                                                                    case "duration":
                                                                        audio.Duration = audioChildElem.Value;
                                                                        break;
                                                                    case "url":
                                                                        audio.Url = audioChildElem.Value;
                                                                        break;
                                                                    case "lyrics_id":
                                                                        audio.LyricsId = audioChildElem.Value;
                                                                        break;
                                                                    case "genre_id":
                                                                        audio.GenreId = audioChildElem.Value;
                                                                        break;
                                                                    case "no_search":
                                                                        audio.NoSearch = audioChildElem.Value;
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                            // Reposted audio is appended as soon as it is met,
                                                            // ahead of any attachments that come later in the
                                                            // same post.
                                                            Audios.Add(audio);
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        // A separate if, not else: a child named copy_history never matches here,
                        // so each post field is handled by at most one branch. The same track
                        // posted twice is kept twice; nothing is deduplicated.
                        if (attachmentsElem.Name == "attachments")
                        {
                            // The post's own attachments, handled exactly like those of a copied
                            // post above.
                            foreach (XElement attachmentElem in attachmentsElem.Elements())
                            {
                                foreach (XElement audioElem in attachmentElem.Elements())
                                {
                                    if (audioElem.Name != "type" || audioElem.Value == "audio")
                                    {
                                        if (audioElem.Name == "audio")
                                        {
                                            // Field mapping matches MusicResponceParser, including
                                            // the Duration conversion and its FormatException on
                                            // non-numeric text.
                                            Model.Audio audio = new Model.Audio();
                                            foreach (XElement audioChildElem in audioElem.Elements())
                                            {
                                                switch (audioChildElem.Name.ToString())
                                                {
                                                    case "id":
                                                        audio.Id = audioChildElem.Value;
                                                        break;
                                                    case "owner_id":
                                                        audio.OwnerId = audioChildElem.Value;
                                                        break;
                                                    case "artist":
                                                        audio.Artist = audioChildElem.Value;
                                                        break;
                                                    case "title":
                                                        audio.Title = audioChildElem.Value;
                                                        break;
                                                    case "duration":
                                                        audio.Duration = audioChildElem.Value;
                                                        break;
                                                    case "url":
                                                        audio.Url = audioChildElem.Value;
                                                        break;
                                                    case "lyrics_id":
                                                        audio.LyricsId = audioChildElem.Value;
                                                        break;
                                                    case "genre_id":
                                                        audio.GenreId = audioChildElem.Value;
                                                        break;
                                                    case "no_search":
                                                        audio.NoSearch = audioChildElem.Value;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            Audios.Add(audio);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Empty when no post carries an audio attachment.
            return Audios;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Audio>.</returns>
        public static List<Model.Audio> PopularResponceParse(string responseString)
        {
            XDocument doc = XDocument.Parse(responseString);
            List<Model.Audio> Audios = new List<Model.Audio>();

            // Here every direct child of the root is itself taken as a track, one level shallower
            // than in MusicResponceParser, and no name check is made.
            foreach (XElement elem in doc.Root.Elements())
            {
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                // A fresh Audio is created and added for each root child whatever its name, so a
                // child with none of the names below still yields an Audio whose properties are
                // all null.
                Model.Audio audio = new Model.Audio();
                foreach (XElement childElem in elem.Elements())
                {
                    // Eight names are copied; no_search and any other child are ignored, so
                    // NoSearch stays null for every item from this parser.
                    switch (childElem.Name.ToString())
                    {
                        case "id":
                            audio.Id = childElem.Value;
                            break;
                        case "owner_id":
                            audio.OwnerId = childElem.Value;
                            break;
                        case "artist":
                            audio.Artist = childElem.Value;
                            break;
                        case "title":
                            audio.Title = childElem.Value;
                            break;
                        case "duration":
                            audio.Duration = childElem.Value;
                            break;
                        case "url":
                            audio.Url = childElem.Value;
                            break;
                        case "lyrics_id":
                            audio.LyricsId = childElem.Value;
                            break;
                        case "genre_id":
                            audio.GenreId = childElem.Value;
                            break;
                        default:
                            break;
                    }
                }
                Audios.Add(audio);
            }

            return Audios;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// audio.getAlbums.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Album>.</returns>
        public static List<Model.Album> AlbumsResponceParser(string responseString)
        {
            XDocument doc = XDocument.Parse(responseString);
            List<Model.Album> Albums = new List<Model.Album>();

            // Same two-level walk as MusicResponceParser: root, container, then album elements.
            foreach (XElement elem in doc.Root.Elements())
            {
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                foreach (XElement childElem in elem.Elements())
                {
                    // Only elements named album are built; siblings such as a count element are
                    // skipped.
                    if (childElem.Name == "album")
                    {
                        Model.Album album = new Model.Album();
                        // Only id, owner_id and title are kept; any other album field in the reply
                        // is dropped.
                        foreach (XElement albumElem in childElem.Elements())
                        {
                            switch (albumElem.Name.ToString())
                            {
                                case "id":
                                    album.Id = albumElem.Value;
                                    break;
                                case "owner_id":
                                    album.OwnerId = albumElem.Value;
                                    break;
                                case "title":
                                    album.Title = albumElem.Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                        Albums.Add(album);
                    }
                }
            }

            // An empty list when the reply holds no album elements.
            return Albums;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Friend>.</returns>
        public static List<Friend> FriendsResponceParser(string responseString)
        {
            XDocument doc = XDocument.Parse(responseString);
            List<Friend> Friends = new List<Friend>();

            foreach (XElement elem in doc.Root.Elements())
            {
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                // Every child of each root child becomes a Friend without a name check, unlike the
                // album and group parsers, so any sibling that is not a friend yields a Friend
                // with null fields.
                foreach (XElement childElem in elem.Elements())
                {
                    Friend friend = new Friend();
                    // Field names are matched case-sensitively, and an absent field leaves its
                    // property null.
                    foreach (XElement friendElem in childElem.Elements())
                    {
                        switch (friendElem.Name.ToString())
                        {
                            case "id":
                                friend.Id = friendElem.Value;
                                break;
                            case "first_name":
                                friend.FirstName = friendElem.Value;
                                break;
                            case "last_name":
                                friend.LastName = friendElem.Value;
                                break;
                            // photo_100 and photo_200 both land in Photo; whichever comes later in
                            // the element wins, so photo_100 followed by photo_200 leaves the
                            // photo_200 address.
                            case "photo_100":
                                friend.Photo = friendElem.Value;
                                break;
                            case "photo_200":
                                friend.Photo = friendElem.Value;
                                break;
                            // user_id is stored apart from id; both are kept as they appear.
                            case "user_id":
                                friend.UserId = friendElem.Value;
                                break;
                            // Deactivated stays null when the element is absent, so a null check
                            // tells whether the flag was sent.
                            case "deactivated":
                                friend.Deactivated = friendElem.Value;
                                break;
                            default:
                                break;
                        }
                    }
                    Friends.Add(friend);
                }
            }

            return Friends;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Group>.</returns>
        public static List<Group> GroupsResponceParser(string responseString)
        {
            XDocument doc = XDocument.Parse(responseString);
            List<Group> Groups = new List<Group>();

            foreach (XElement elem in doc.Root.Elements())
            {
                // Same error handling and two-level walk as AlbumsResponceParser.
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                foreach (XElement childElem in elem.Elements())
                {
                    // Only group elements two levels below the root are built; other siblings are
                    // skipped.
                    if (childElem.Name.ToString() == "group")
                    {
                        Group group = new Group();
                        // Fields may come in any order; missing ones leave their property null.
                        foreach (XElement groupElem in childElem.Elements())
                        {
                            switch (groupElem.Name.ToString())
                            {
                                case "id":
                                    group.Id = groupElem.Value;
                                    break;
                                case "name":
                                    group.Name = groupElem.Value;
                                    break;
                                // photo_200 is the only picture size copied; other photo fields
                                // leave Photo untouched.
                                case "photo_200":
                                    group.Photo = groupElem.Value;
                                    break;
                                default:
                                    break;
                            }
                        }

                        Groups.Add(group);
                    }
                }
            }

            // An empty list when no group elements are present.
            return Groups;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>List<Audio>.</returns>
        public static List<Model.Audio> FaveResponceParser(string responseString)
        {
            XDocument doc = XDocument.Parse(responseString);
            List<Model.Audio> Audios = new List<Model.Audio>();
            // Walks root, container, item, then the item's fields; audio is found only under an
            // item's own attachments, with the same attachment rules as
            // WallOrNewsMusicResponceParser.
            foreach (XElement elem in doc.Root.Elements())
            {
                if (elem.Name == "error_code")
                {
                    VKError.Error(elem.Value);
                }
                foreach (XElement childElem in elem.Elements())
                {
                    // Each child of the container is an item; only its attachments field is
                    // followed.
                    foreach (XElement itemElem in childElem.Elements())
                    {
                        // copy_history is not examined here, so audio inside a reposted entry is
                        // not collected by this parser.
                        if (itemElem.Name == "attachments")
                        {
                            foreach (XElement attachmentsElem in itemElem.Elements())
                            {
                                foreach (XElement audioElem in attachmentsElem.Elements())
                                {
                                    if (audioElem.Name != "type" || audioElem.Value == "audio")
                                    {
                                        // As in the wall parser, only a child named audio produces
                                        // an item.
                                        if (audioElem.Name == "audio")
                                        {
                                            Model.Audio audio = new Model.Audio();
                                            foreach (XElement audioChildElem in audioElem.Elements())
                                            {
                                                switch (audioChildElem.Name.ToString())
                                                {
                                                    case "id":
                                                        audio.Id = audioChildElem.Value;
                                                        break;
                                                    case "owner_id":
                                                        audio.OwnerId = audioChildElem.Value;
                                                        break;
                                                    case "artist":
                                                        audio.Artist = audioChildElem.Value;
                                                        break;
                                                    case "title":
                                                        audio.Title = audioChildElem.Value;
                                                        break;
                                                    case "duration":
                                                        audio.Duration = audioChildElem.Value;
                                                        break;
                                                    case "url":
                                                        audio.Url = audioChildElem.Value;
                                                        break;
                                                    case "lyrics_id":
                                                        audio.LyricsId = audioChildElem.Value;
                                                        break;
                                                    case "genre_id":
                                                        audio.GenreId = audioChildElem.Value;
                                                        break;
                                                    case "no_search":
                                                        audio.NoSearch = audioChildElem.Value;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            Audios.Add(audio);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Empty when no item carries an audio attachment.
            return Audios;
        }

        /// <summary>
        /// Парсинг ответа api в виде xml документа.
        /// </summary>
        /// <param name="responseString">Xml документ.</param>
        /// <returns>User.</returns>
        public static User UserResponceParser(string responseString)
        {
            // Unlike the list parsers, there is no error_code check; the returned User is never
            // null, and its properties stay null when the reply lacks the matching fields.
            XDocument doc = XDocument.Parse(responseString);
            User user = new User();
            foreach (XElement elem in doc.Root.Elements())
            {
                // Fields are read two levels below the root. If the reply describes several users,
                // later values overwrite earlier ones, so the User ends with the last one's names
                // and photo.
                foreach (XElement childElem in elem.Elements())
                {
                    switch (childElem.Name.ToString())
                    {
                        case "first_name":
                            user.FirstName = childElem.Value;
                            break;
                        case "last_name":
                            user.LastName = childElem.Value;
                            break;
                        // photo_50 is the field Users.Get asks for in its fields parameter.
                        case "photo_50":
                            user.Photo_50 = childElem.Value;
                            break;
                        default:
                            break;
                    }
                }
            }
            // Returned even when nothing matched.
            return user;
        }
    }
}
