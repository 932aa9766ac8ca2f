/*
 * Checks whether the stored access token can still be used. If its expiry time has passed, the
 * re-login flag is set or the token is empty, it sends the main frame to the login page and
 * returns false.
 */
using System;
using System.Net.Http;
using VK_Songs.Properties;

namespace VK_Songs.VKAPI
{
    public static class  Authorization
    {
        public static bool CheckAuthorization()
        {
            bool timeDone = DateTime.Now > Settings.Default.ExpiresIN;
            if (timeDone || Settings.Default.AuthorizationNeed || Settings.Default.AccessToken == "")
            {
                NewAuthorization();
                return false;
            }          
            return true;
        }

        public static void NewAuthorization()
        {
           MainWindow.NavigationFrame.Navigate(new Uri("Views/LoginView.xaml", UriKind.Relative));
        }
    }
}
