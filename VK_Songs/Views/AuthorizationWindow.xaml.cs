/*
 * Runs the OAuth token sign-in inside an embedded browser. The constructor opens the authorization
 * page, and each finished page load is checked for the redirect page, whose address carries the
 * token, the user id and the token's lifetime. Those values are saved to application settings and
 * the window hides, while closing it ends the whole process.
 */
namespace VK_Songs.Views {
    using System;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using VK_Songs.ViewModel;
    using GalaSoft.MvvmLight;

    public partial class AuthorizationWindow : Window {
        private const string AppID = "YOUR_VK_APP_ID";
        public AuthorizationWindow() {
            InitializeComponent();
            VKAuthorizationBrowser.IsWebBrowserContextMenuEnabled = false;
            VKAuthorizationBrowser.ScriptErrorsSuppressed = true;
            VKAuthorizationBrowser.ScrollBarsEnabled = false;
            // response_type=token asks for the token directly in the redirect address, with scope
            // limited to audio, status and wall.
            VKAuthorizationBrowser.Navigate("https://oauth.vk.com/authorize?client_id=" 
                                                    + AppID + "&scope=audio,status,wall&redirect_uri=https://oauth.vk.com/blank.html"
                                                    + "&display=popup&v=5.21&response_type=token");
            VKAuthorizationBrowser.DocumentCompleted += AuthorizationBrowser_DocumentCompleted;
        }
        private void AuthorizationBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
            // Only loads whose address starts with the redirect page are handled (IndexOf 0);
            // every other page load is ignored.
            if (VKAuthorizationBrowser.Url.ToString().IndexOf("https://oauth.vk.com/blank.html") == 0) {
                // Доступ не разрешён: ключа в адресе нет, возвращаемся к странице авторизации
                if (!Regex.IsMatch(VKAuthorizationBrowser.Url.AbsoluteUri, @"(?<=access_token=)[\da-z]+")) {
                    // With no token in the address, the browser steps back one page and nothing is
                    // saved.
                    VKAuthorizationBrowser.GoBack();
                    return;
                }
                // Парсим ID пользователя
                Match UserID = Regex.Match(VKAuthorizationBrowser.Url.AbsoluteUri, @"(?<=user_id=)\d+");
                Properties.Settings.Default.UserID = (UserID.ToString());
                // Парсим Access Token
                Match accessToken = Regex.Match(VKAuthorizationBrowser.Url.AbsoluteUri, @"(?<=access_token=)[\da-z]+");
                Properties.Settings.Default.AccessToken = (accessToken.ToString());
                // Парсим время действия ключа
                Match expiresIN = Regex.Match(VKAuthorizationBrowser.Url.AbsoluteUri, @"(?<=expires_in=)\d+");
                // expires_in seconds become an absolute moment, so 86400 becomes the current time
                // plus one day.
                Properties.Settings.Default.ExpiresIN = AddSecondsInDate(expiresIN.ToString());
                // Cleared only after a token was found, and made lasting by the Save that follows.
                Properties.Settings.Default.AuthorizationNeed = false;
                // Сохраняем настройки приложения
                Properties.Settings.Default.Save();
                // Скрываем окно авторизации.
                Hide();
            }
        }
        private DateTime AddSecondsInDate(string seconds) {
            // Uses local time, so the stored expiry is a local DateTime.
            return DateTime.Now.AddSeconds(Convert.ToDouble(seconds));
        }
        /// <summary>
        /// Закрытие главного потока приложения.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e) {
            // Kills the current process, so closing this window exits the application even if
            // other windows are open.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
