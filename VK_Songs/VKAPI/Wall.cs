/*
 * Reads audio attached to wall posts and publishes a fixed post to a wall. AudioGet loads the
 * posts as XML, and ResponceParseAudio collects every audio attachment into an AudioList entry, so
 * one post with several tracks adds several entries. PostLike sends wall.post and judges success
 * by a text search. Both read the token from UserData.
 */
namespace VK_Songs.VKAPI {
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Net;
    using System.Xml.Linq;
    using VK_Songs.Services;

    public class Wall {
        public ObservableCollection<AudioList> AudioGet(string UserID) {
            try {
                // count=100 and filter=all fix which posts are loaded; audio in posts beyond those
                // is not fetched.
                string url = (VKData.MethodUrl + "wall.get.xml?owner_id=" + UserID
                                            + "&count=100&filter=all&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParseAudio(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadAudioFailed, exc);
                return null;
            } catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
            
        }
        /// <summary>
        /// The message text and attachment link come from application resources.
        /// </summary>
        public bool PostLike(string UserID) {
            string url = (VKData.MethodUrl + "wall.post?owner_id=" + UserID + "&message=" + Properties.Resources.LikeWallText
                        + "&attachments=" + Properties.Resources.AboutProgramSiteUrl + "&v=" + VKData.APIVersion 
                        + "&access_token=" + UserData.AccessToken);
            try {
                WebRequest request = WebRequest.Create(url);
                string str;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    str = reader.ReadToEnd();
                // Success means "post_id" occurs after the first character of the reply; any
                // exception also gives false.
                if (str.IndexOf("post_id") > 0)  {
                    return true;
                } else {
                    return false;
                }
            } catch (Exception) {
                return false;
                }
        }

        /// <summary>
        /// Производится парсинг главной формы приложения.
        /// </summary>
        /// <param name="doc">Документ в формате XML.</param>
        /// <returns>Принимает параметры в класс.</returns>
        private ObservableCollection<AudioList> ResponceParseAudio(XDocument doc) {
            // Walks four levels down: a root child, then its child named 'attachments', then each
            // attachment, then that attachment's child named 'audio'.
            ObservableCollection<AudioList> AudioList = new ObservableCollection<AudioList>();
            AudioList Items;
            foreach (XElement element in doc.Root.Elements()) {
                // Here error_code sits in an if/else, so that element is reported and not searched
                // any further.
                if (element.Name == "error_code") {
                    VKAPI.VKErrors.Error(element.Value);
                } else {
                    foreach (XElement user in element.Elements()) {
                        if (user.Name == "attachments") {
                            foreach (XElement attachment in user.Elements()) {
                                foreach (XElement attachmentone in attachment.Elements()) {
                                    // A 'type' child with value 'audio' matches and does nothing.
                                    // Every other child is checked by name, and only one named
                                    // 'audio' becomes an entry, so the type marker is never
                                    // required.
                                    if (attachmentone.Name == "type" && attachmentone.Value == "audio") {
                                    } else { if (attachmentone.Name == "audio") {
                                                // Each audio attachment gets a fresh AudioList. A
                                                // bad duration throws and ends the whole parse,
                                                // which AudioGet then reports in a window.
                                                Items = new AudioList();
                                                foreach (XElement AudioInfo in attachmentone.Elements()) {
                                                    switch (AudioInfo.Name.ToString()) {
                                                        case "id":
                                                            Items.Id = AudioInfo.Value;
                                                            break;
                                                        case "owner_id":
                                                            Items.OwnerId = AudioInfo.Value;
                                                            break;
                                                        case "artist":
                                                            Items.Artist = AudioInfo.Value;
                                                            break;
                                                        case "title":
                                                            Items.Title = AudioInfo.Value;
                                                            break;
                                                        case "duration":
                                                            Items.Duration = AudioInfo.Value;
                                                            break;
                                                        case "url":
                                                            Items.Url = AudioInfo.Value;
                                                            break;
                                                        case "lyrics_id":
                                                            Items.LyricsId = AudioInfo.Value;
                                                            break;
                                                        case "genre_id":
                                                            Items.GenreId = AudioInfo.Value;
                                                            break;
                                                        case "no_search":
                                                            Items.NoSearch = AudioInfo.Value;
                                                            break;
                                                    }
                                                }
                                                AudioList.Add(Items);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            return AudioList;
        }
    }
}
