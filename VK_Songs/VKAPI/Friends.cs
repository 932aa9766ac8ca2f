/*
 * Loads the friend list of the account saved in application settings and turns each entry of the
 * XML reply into a FriendsList. Errors inside the reply go to VKErrors. Network failures show a
 * panel and other exceptions a window, and both return null.
 */
namespace VK_Songs.VKAPI {
    using System;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Xml.Linq;
    using System.Collections.ObjectModel;
    using VK_Songs.ViewModel;
    using VK_Songs.Services;
    using VK_Songs.Views;

    class Friends {
        /// <summary>
        /// Список друзей.
        /// </summary>
        /// <returns>Список друзей.</returns>
        public ObservableCollection<FriendsList> FriendsGet() {
            try {
                // The id is read from Properties.Settings rather than UserData.UserId, so changes
                // Audio's parser makes to UserData do not affect it. fields=photo_100 is what the
                // photo_100 case below reads.
                string url = (VKData.MethodUrl + "friends.get.xml?user_id=" + Properties.Settings.Default.UserID +
                                "&order=name&fields=photo_100" + "&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadFriendsFailed, exc);
                return null;
            } catch (Exception exc) {
                ShowErrorService.ShowWindow(exc.Message, exc);
                return null;
            }
        }

        /// <summary>
        /// Производится парсинг главной формы приложения.
        /// </summary>
        /// <param name="doc">Документ в формате XML.</param>
        /// <returns>Принимает параметры в класс.</returns>
        private ObservableCollection<FriendsList> ResponceParse(XDocument document) {
            // Every element two levels under the root becomes one FriendsList, whatever its name;
            // unlike Groups, there is no name filter.
            ObservableCollection<FriendsList> FriendsList = new ObservableCollection<FriendsList>();
            FriendsList Items;
            foreach (XElement element in document.Root.Elements()) {
                // Reporting does not stop the loop. An error_code element has no child elements,
                // so it contributes no entries.
                if (element.Name == "error_code") {
                    VKAPI.VKErrors.Error(element.Value);
                }
                foreach (XElement user in element.Elements()) {
                    Items = new FriendsList();
                    foreach (XElement FriendsInfo in user.Elements()) {
                        switch (FriendsInfo.Name.ToString()) {
                            case "id":
                                Items.Id = FriendsInfo.Value;
                                break;
                            case "first_name":
                                Items.FirstName = FriendsInfo.Value;
                                break;
                            case "last_name":
                                Items.LastName = FriendsInfo.Value;
                                break;
                            case "photo_100":
                                Items.Photo = FriendsInfo.Value;
                                break;
                            case "user_id":
                                Items.UserId = FriendsInfo.Value;
                                break;
                            // Deactivated, like every field here, stays null when its element is
                            // absent from the entry.
                            case "deactivated":
                                Items.Deactivated = FriendsInfo.Value;
                                break;
                        }
                    }
                    FriendsList.Add(Items);
                }
            }
            return FriendsList;
        }
    }
}
