/*
 * Wraps the VK audio methods. Each public method builds a request URL from VKData.MethodUrl,
 * VKData.APIVersion and UserData.AccessToken, then does one of two things: it loads the XML reply
 * into an XDocument and turns it into an ObservableCollection of AudioList, or it sends a plain
 * request and reports success as a bool. The list loaders pass the document to ResponceParse or
 * PopularResponceParse, which send any error_code element to VKErrors.Error. ResponceParse also
 * writes the current user's id, name and photo into the shared UserData, and SetBroadcast later
 * reads that id. UserData.Load must have run before any call, because every URL reads the token.
 */
namespace VK_Songs.VKAPI {
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;
    using System.Collections.ObjectModel;
    using VK_Songs.ViewModel;
    using VK_Songs.Services;
    using GalaSoft.MvvmLight.Threading;

    /// <summary>
    /// Holds no state of its own; every call is a separate blocking HTTP request made on the
    /// calling thread, so a slow reply holds that thread until it arrives or fails.
    /// </summary>
    class Audio {
        /// <summary>
        /// Загрузка аудиозаписей.
        /// </summary>
        /// <param name="UserID">id страницы пользователя.</param>
        /// <returns>Список аудиозаписей.</returns>
        public ObservableCollection<AudioList> AudioGet(string UserID, string albumID = null) {
            try {
                // Stays empty when albumID is null, so the album_id parameter is left out of the
                // query entirely instead of being sent with no value.
                string album_id = string.Empty;
                if (albumID != null) {
                    album_id = "&album_id=" + albumID;
                }
                // need_user=1 goes with the 'user' element that ResponceParse copies into
                // UserData, and count caps the list at 6000 entries.
                string url = (VKData.MethodUrl + "audio.get.xml?owner_id=" + UserID + album_id + "&need_user=1&count=6000&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadAudioFailed, exc);
                return null;
            } catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }

        /// <summary>
        /// Поиск аудио.
        /// </summary>
        /// <param name="Query">Фраза для поиска.</param>
        /// <returns>Список аудиозаписей</returns>
        public ObservableCollection<AudioList> AudioSearch(string Query) {
            try {
                // Only the query text is URL-encoded, so spaces or ampersands in it stay inside
                // the q value; sort=2 and count=300 are fixed, and the reply goes through the same
                // ResponceParse as AudioGet.
                string url = (VKData.MethodUrl + "audio.search.xml?q=" + WebUtility.UrlEncode(Query) + "&sort=2&count=300" + "&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadSearchAudioFailed, exc);
                return null;
            } catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }

        /// <summary>
        /// Загружает популярные аудиозаписи.
        /// </summary>
        /// <param name="GenreID">Id жанра</param>
        /// <returns>Список популярных аудиозаписей.</returns>
        public ObservableCollection<AudioList> PopularGet(string GenreID = null) {
            try {
                // genre_id is omitted unless GenreID is given, the same pattern as album_id in
                // AudioGet.
                string genre_id = string.Empty;
                if (GenreID != null) {
                    genre_id = "&genre_id=" + GenreID;
                }
                // only_eng=0 and count=1000 are fixed. The reply goes to PopularResponceParse,
                // which reads items from the root's direct children rather than one level deeper.
                string url = (VKData.MethodUrl + "audio.getPopular.xml?only_eng=0" + genre_id + "&count=1000&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return PopularResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadAudioFailed, exc);
                return null;
            } catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }

        /// <summary>
        /// Загружает рекоммендуемые аудиозаписи.
        /// </summary>
        /// <param name="UserId">Id пользователя.</param>
        /// <returns>Список рекоммендованных аудиозаписей.</returns>
        public ObservableCollection<AudioList> RecommendationsGet(string UserId) {
            try {
                // Fixed count=1000. The reply uses ResponceParse, so a 'user' element in it would
                // also overwrite UserData.
                string url = (VKData.MethodUrl + "audio.getRecommendations.xml?" + UserId + "&v=" + VKData.APIVersion + "&count=1000&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadAudioFailed, exc);
                return null;
            }
            catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }

        /// <summary>
        /// Сохраняет аудиозапись.
        /// </summary>
        /// <param name="AudioID">Id аудиозаписи.</param>
        /// <param name="OwnerID">Id автора аудиозаписи.</param>
        /// <returns></returns>
        public bool AudioAdd(string AudioID, string OwnerID) {
            try {
                // Called without the .xml suffix, and the reply is read only as raw text, never
                // parsed as a document.
                string url = (VKData.MethodUrl + "audio.add?audio_id=" + AudioID + "&owner_id=" + OwnerID +
                                                    "&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                WebRequest request = WebRequest.Create(url);
                string str;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    str = reader.ReadToEnd();
                // Success is decided by text search alone: true when "response" occurs anywhere
                // after the first character of the body, false when it is absent or found only at
                // index 0.
                if (str.IndexOf("response") > 0) {
                    return true;
                } else {
                    return false;
                }
            }
            catch (Exception) {
                // Every exception, including network and HTTP errors from GetResponse, becomes
                // false with no message shown, so a caller sees a thrown error and a refused
                // request the same way.
                return false;
            }
        }

        /// <summary>
        /// Удаляет аудиозапись.
        /// </summary>
        /// <param name="AudioID">Id аудиозаписи.</param>
        /// <param name="OwnerID">Id автора аудиозаписи.</param>
        /// <returns></returns>
        public bool AudioDelete(string AudioID, string OwnerID) {
            try {
                // Same request shape as AudioAdd, but calling audio.delete; the audio is named by
                // both its id and its owner id.
                string url = (VKData.MethodUrl + "audio.delete?audio_id=" + AudioID + "&owner_id=" + OwnerID +
                                                    "&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                WebRequest request = WebRequest.Create(url);
                string str;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    str = reader.ReadToEnd();
                // Same text test as AudioAdd: "response" must appear after the first character of
                // the reply.
                if (str.IndexOf("response") > 0) {
                    return true;
                } else {
                    return false;
                }
            } catch (Exception) {
                // All exceptions become a silent false, as in AudioAdd.
                return false;
            }
        }

        /// <summary>
        /// Загрузка текста аудиозаписи.
        /// </summary>
        /// <param name="LyricsID">Id текста аудиозаписи.</param>
        public string TextTrack(string LyricsID) {
            try {
                string url = (VKData.MethodUrl + "audio.getLyrics.xml?lyrics_id=" + LyricsID +
                                                "&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                // Stays empty when no 'text' element is found. An empty string therefore means the
                // reply held no lyrics text, while null means the request or parse threw.
                string Text = "";
                // подгружаем документ
                XDocument doc = XDocument.Load(url);
                // перебираем элементы корневого элемента
                foreach (XElement element in doc.Root.Elements()) {
                    // перебираем дочерние элементы
                    foreach (XElement lyrics in element.Elements()) {
                        // только если name элемента == text
                        if (lyrics.Name == "text") {
                            // сохраняем его значение
                            Text = lyrics.Value;
                        }
                    }
                }
                // If several grandchildren of the root are named 'text', the last one visited
                // overwrites the earlier ones.
                return (Text);
            } catch {
                // A bare catch, so any failure, including a missing root, yields null with nothing
                // shown to the user.
                return null;
            }
        }

        /// <summary>
        /// Устанавливает текущий статус трансляции.
        /// </summary>
        /// <param name="AudioId">Id аудиозаписи.</param>
        public void SetBroadcast(string AudioId) {
            try {
                // The audio is always addressed as owned by UserData.UserId, which comes from
                // UserData.Load or the last ResponceParse that met a 'user' element; for example
                // UserId 12 and AudioId 34 give 12_34.
                string AudioID = (UserData.UserId + "_" + AudioId);
                string url = (VKData.MethodUrl + "audio.setBroadcast?audio=" + AudioID + "&v=" + VKData.APIVersion
                                                    + "&access_token=" + UserData.AccessToken);
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
                    // The body is read and then dropped, and the surrounding catch swallows every
                    // error, so nothing tells the caller whether the status was set.
                    string str = reader.ReadToEnd();
                }
            } catch { }
        }

        /// <summary>
        /// Редактирует аудиозапись.
        /// </summary>
        /// <param name="OwnerId">Id автора аудиозаписи.</param>
        /// <param name="AudioId">Id аудиозаписи.</param>
        /// <param name="Artist">Исполнитель.</param>
        /// <param name="Title">Название.</param>
        /// <param name="Text">Id слов аудиозаписи.</param>
        /// <param name="genreId">Id жанра аудиозаписи.</param>
        /// <param name="NoSearch">Видно ли другим пользователям.</param>
        /// <returns></returns>
        public bool AudioEdit(string OwnerId, string AudioId, string Artist, string Title, string Text,
                                                                            string genreId, string NoSearch) {
            try {
                // Sent as a POST form body. Only Artist, Title and Text are URL-encoded, so an
                // ampersand in a title stays part of its value; the ids, genreId and NoSearch are
                // inserted as given.
                string sendpostdata = ("owner_id=" + OwnerId + "&audio_id=" + AudioId
                                           + "&artist=" + WebUtility.UrlEncode(Artist) + "&title=" + WebUtility.UrlEncode(Title) + "&text=" + WebUtility.UrlEncode(Text)
                                           + "&genre_id=" + genreId + "&no_search=" + NoSearch + "&v=" + VKData.APIVersion
                                           + "&access_token=" + UserData.AccessToken);
                // SendPostData does not catch, so network and HTTP errors surface here and the
                // catch below turns them into false.
                string result = SendPostData((VKData.MethodUrl + "audio.edit"), sendpostdata);
                // Same success test as AudioAdd, applied to the POST reply text.
                if (result.IndexOf("response") > 0) {
                    return true;
                } else {
                    return false;
                }
            } catch (Exception) {
                // Any failure, including an encoding or request error, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Производится парсинг главной формы приложения.
        /// </summary>
        /// <param name="doc">Документ в формате XML.</param>
        /// <returns>Принимает параметры в класс.</returns>
        private ObservableCollection<AudioList> ResponceParse(XDocument doc) {
            // Walks two levels below the root. Direct children are checked for error_code, and
            // their children are matched by name as 'user' or 'audio'; any other name is ignored.
            ObservableCollection<AudioList> AudioList = new ObservableCollection<AudioList>();
            AudioList Items;
            foreach (XElement element in doc.Root.Elements()) {
                // The error is reported but parsing continues. An error_code element has no child
                // elements, so it adds nothing, and the caller receives whatever audio was found,
                // possibly an empty collection.
                if (element.Name == "error_code") {
                    VKErrors.Error(element.Value);
                }
                foreach (XElement user in element.Elements()) {
                    // A 'user' element overwrites the shared UserData id, name and photo, so a
                    // later SetBroadcast uses this id rather than the one loaded from settings.
                    if (user.Name.ToString() == "user") {
                        foreach (XElement userinfo in user.Elements()) {
                            switch (userinfo.Name.ToString()) {
                                case "id":
                                    UserData.UserId = userinfo.Value;
                                    break;
                                case "name":
                                    // Each space becomes a line feed, so a two-word name is stored
                                    // as two lines.
                                    UserData.UserName = userinfo.Value.Replace(' ', '\u000A');
                                    break;
                                case "photo":
                                    UserData.UserPhotoUrl = userinfo.Value;
                                    break;
                            }
                        }
                    }
                    // Each 'audio' element yields one new AudioList; any field missing from the
                    // element stays null.
                    if (user.Name.ToString() == "audio") {
                        Items = new AudioList();
                        foreach (XElement AudioInfo in user.Elements()) {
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
                                    // The Duration setter converts seconds to clock text at once
                                    // and throws on non-numeric input, which aborts the whole
                                    // parse; AudioGet then shows the error in a window and returns
                                    // null.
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
                        // Entries keep the order of the elements in the reply.
                        AudioList.Add(Items);
                    }
                }
            }
            return AudioList;
        }

        /// <summary>
        /// Производится парсинг главной формы приложения.
        /// </summary>
        /// <param name="doc">Документ в формате XML.</param>
        /// <returns>Принимает параметры в класс.</returns>
        private ObservableCollection<AudioList> PopularResponceParse(XDocument doc) {
            // Takes items from the root's direct children, one level shallower than ResponceParse,
            // with no check on element names.
            ObservableCollection<AudioList> AudioList = new ObservableCollection<AudioList>();
            AudioList Items;
            foreach (XElement element in doc.Root.Elements()) {
                if (element.Name == "error_code") {
                    VKErrors.Error(element.Value);
                }
                // Every direct child of the root becomes one entry, whatever its name; fields with
                // no matching child element stay null.
                Items = new AudioList();
                // There is no no_search case here, so NoSearch stays null for popular tracks.
                foreach (XElement AudioInfo in element.Elements()) {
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
                    }
                }
                AudioList.Add(Items);
            }
            return AudioList;
        }

        /// <summary>
        /// Posts Data to Url as a UTF-8 form body and returns the whole reply as text. It does not
        /// catch, so network and HTTP errors reach the caller.
        /// </summary>
        private static string SendPostData(string Url, string Data) {
            WebRequest wr = WebRequest.Create(Url);
            // устанавливаем метод
            wr.Method = "POST";
            // Timeout is in milliseconds, so 100000 allows 100 seconds for GetRequestStream and
            // GetResponse.
            wr.Timeout = 100000;
            wr.ContentType = "application/x-www-form-urlencoded";
            // преобразуем строку в байты
            byte[] sentData = Encoding.UTF8.GetBytes(Data);
            // указываем размер отправляемых данных
            wr.ContentLength = sentData.Length;
            // записываем данные в поток запроса
            using (Stream sendStream = wr.GetRequestStream()) {
                // The bytes written must match ContentLength exactly, which is why both use the
                // encoded array rather than Data.Length; a Cyrillic letter is one char but two
                // UTF-8 bytes.
                sendStream.Write(sentData, 0, sentData.Length);
            }
            // создаем ответ на запрос
            using (WebResponse response = wr.GetResponse()) {
                // получаем поток ответа
                Stream stream = response.GetResponseStream();
                // создаем поток для чтения из потока stream
                StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8);
                // создаем буфер и считываем из него информацию
                char[] cbuffer = new char[256];
                // Reads in blocks of up to 256 chars until Read returns 0 at end of stream. For
                // example, a 600-char reply could arrive as 256, 256 and 88, followed by 0, which
                // ends the loop.
                int rsize = reader.Read(cbuffer, 0, 256);
                string html = String.Empty;
                // в цикле, пока количество считанных символов больше 0
                while (rsize > 0) {
                    // создаем строку, содержащую количество считанных символов
                    String sdata = new String(cbuffer, 0, rsize);
                    html = html + sdata;
                    // считываем следующий блок
                    rsize = reader.Read(cbuffer, 0, 256);
                } return html;
            }
        }
    }
}
