/*
 * Runs the VK OAuth login in an embedded browser. Once the browser reaches the blank redirect
 * page, it copies the user id, access token and token lifetime from the address into application
 * settings, then returns to the previous page.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using VK_Songs.Properties;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для LoginView.xaml
    /// </summary>
    public partial class LoginView : Page
    {
        public static bool VkExit { get; set; }

        public LoginView()
        {
            InitializeComponent();

            AuthorizationBrowser.IsWebBrowserContextMenuEnabled = false;
            AuthorizationBrowser.ScriptErrorsSuppressed = true;
            AuthorizationBrowser.ScrollBarsEnabled = false;
            // DocumentCompleted fires for every page the login flow loads, so the handler below
            // reacts only to the redirect address.
            AuthorizationBrowser.DocumentCompleted += AuthorizationBrowser_DocumentCompleted;

            AuthorizationBrowser.Navigate("https://oauth.vk.com/authorize?client_id=YOUR_APP_ID&scope=audio,status,wall,friends,groups&redirect_uri=https://oauth.vk.com/blank.html&display=popup&v=5.21&response_type=token");
        }

        private void AuthorizationBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {

            // IndexOf equal to 0 means the current address starts with the redirect page, and the
            // token values follow it in the same address.
            if (AuthorizationBrowser.Url.ToString().IndexOf("https://oauth.vk.com/blank.html") == 0)
            {
                // Доступ не разрешён: ключа в адресе нет, вход будет предложен снова
                if (!Regex.IsMatch(AuthorizationBrowser.Url.AbsoluteUri, @"(?<=access_token=)[\da-z]+"))
                {
                    MainWindow.NavigationFrame.GoBack();
                    return;
                }
                Properties.Settings.Default.UserID = Regex.Match(AuthorizationBrowser.Url.AbsoluteUri, @"(?<=user_id=)\d+").ToString();
                Properties.Settings.Default.AccessToken = Regex.Match(AuthorizationBrowser.Url.AbsoluteUri, @"(?<=access_token=)[\da-z]+").ToString();
                string seconds = Regex.Match(AuthorizationBrowser.Url.AbsoluteUri, @"(?<=expires_in=)\d+").ToString();
                // expires_in counts seconds from now; for example, 86400 gives a moment one day
                // ahead, which CheckAuthorization later compares against.
                Properties.Settings.Default.ExpiresIN = AddSecondsInDate(seconds);
                // Clearing the re-login flag lets CheckAuthorization accept the newly stored
                // token.
                Properties.Settings.Default.AuthorizationNeed = false;
                MainWindow.NavigationFrame.GoBack();
            }
        }

        /// <summary>
        /// Turns a count of seconds into an absolute local time; for example, "3600" gives one hour
        /// after now.
        /// </summary>
        private DateTime AddSecondsInDate(string seconds)
        {
            return DateTime.Now.AddSeconds(Convert.ToDouble(seconds));
        }
    }
}
