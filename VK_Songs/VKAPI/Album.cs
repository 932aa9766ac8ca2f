/*
 * Loads a user's audio albums from the VK API as XML and turns them into AlbumList items for
 * binding. GetAlbums builds the request from VKData and the stored access token, and ResponceParse
 * walks the response. A network failure shows a panel message, while any other exception opens the
 * error window, and both paths return null. Callers therefore get either a collection, which may
 * be empty, or null.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Xml.Linq;
using VK_Songs.Services;
using VK_Songs.Properties;

namespace VK_Songs.VKAPI
{
    class Album
    {
        public ObservableCollection<AlbumList> GetAlbums(string ownerId)
        {
            try
            {
                // Requests up to 100 albums belonging to ownerId, authorised by the saved user
                // token.
                string request = VKData.MethodUrl
                            + "audio.getAlbums.xml?owner_id=" + ownerId + "&count=100&v=" + VKData.APIVersion
                            + "&access_token=" + UserData.AccessToken;
                XDocument doc = XDocument.Load(request);

                return ResponceParse(doc);
            }
            catch (WebException exc)
            {
                ShowErrorService.ShowPanel(Resources.LoadAlbumsFailed, exc);
                return null;
            }
            catch (Exception exc)
            {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }
        // Разбирает ответ
        private ObservableCollection<AlbumList> ResponceParse(XDocument doc)
        {
            ObservableCollection<AlbumList> albumList = new ObservableCollection<AlbumList>();

            // Each child of the root is checked for an error code, and its album children are
            // collected.
            foreach (XElement product in doc.Root.Elements())
            {
                if (product.Name == "error_code")
                {
                    // Parsing continues over the remaining elements after this call unless it
                    // throws, in which case the catch blocks in GetAlbums handle it.
                    VKErrors.Error(product.Value);
                }
                foreach (XElement property in product.Elements())
                {
                    if (property.Name == "album")
                    {
                        AlbumList newAlbum = new AlbumList();
                        // Unrecognised child elements are ignored, so a missing id, owner_id or
                        // title leaves that property null.
                        foreach(XElement album in property.Elements())
                            switch (album.Name.ToString())
                            {
                                case "id":
                                    newAlbum.Id = album.Value;
                                    break;
                                case "owner_id":
                                    newAlbum.OwnerId = album.Value;
                                    break;
                                case "title":
                                    newAlbum.Title = album.Value;
                                    break;

                            }
                        // Every album element is added, even when none of its fields were found.
                        albumList.Add(newAlbum);
                    }
                }
            }
            return albumList;
        }
    }
}
