/*
 * Loads the groups of the account saved in application settings and turns each 'group' element of
 * the XML reply into a GroupsList with id, name and photo. Failures follow the same pattern as the
 * other loaders: a panel for network errors and a window for any other exception, with null
 * returned in both cases.
 */
namespace VK_Songs.VKAPI {
    using System;
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Xml.Linq;
    using System.Collections.ObjectModel;
    using VK_Songs.ViewModel;
    using VK_Songs.Services;

    class Groups {
        /// <summary>
        /// Список групп.
        /// </summary>
        /// <returns>Список групп.</returns>
        public ObservableCollection<GroupsList> GroupsGet() {
            try {
                // The id comes from settings, not UserData. extended=1 goes with the name and
                // photo_100 fields read below, and count caps the list at 1000.
                string url = (VKData.MethodUrl + "groups.get.xml?user_id=" + Properties.Settings.Default.UserID
                                                        + "&extended=1&count=1000&v=" + VKData.APIVersion + "&access_token=" + UserData.AccessToken);
                XDocument doc = XDocument.Load(url);
                return ResponceParse(doc);
            } catch (WebException exc) {
                ShowErrorService.ShowPanel(Properties.Resources.LoadGroupsFailed, exc);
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
        private ObservableCollection<GroupsList> ResponceParse(XDocument document) {
            ObservableCollection<GroupsList> GroupsList = new ObservableCollection<GroupsList>();
            GroupsList Items;
            foreach (XElement element in document.Root.Elements()) {
                if (element.Name == "error_code") {
                    VKAPI.VKErrors.Error(element.Value);
                }
                foreach (XElement user in element.Elements()) {
                    // Only elements named 'group' are kept, so other elements at this depth add no
                    // entries.
                    if (user.Name.ToString() == "group") {
                        Items = new GroupsList();
                        foreach (XElement GroupsInfo in user.Elements()) {
                            switch (GroupsInfo.Name.ToString()) {
                                case "id":
                                    Items.Id = GroupsInfo.Value;
                                    break;
                                case "name":
                                    Items.Name = GroupsInfo.Value;
                                    break;
                                case "photo_100":
                                    Items.Photo = GroupsInfo.Value;
                                    break;
                            }
                        }
                        GroupsList.Add(Items);
                    }
                }
            }
            return GroupsList;
        }
    }
}
