/*
 * About page of the settings. Each link element opens a URL from the resources through
 * Process.Start. A button posts a like for the stored user through the Wall API. Unlike the like
 * dialog, this button leaves the like-dialog settings unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using VK_Songs.Properties;
using VK_Songs.VKAPI;

namespace VK_Songs.Views.Settings
{
    /// <summary>
    /// Логика взаимодействия для SettingsAboutView.xaml
    /// </summary>
    public partial class SettingsAboutView : Page
    {
        public SettingsAboutView()
        {
            InitializeComponent();
        }

        private void ProgramSite_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Process.Start passes the URL to the shell, which opens it in the default browser.
            Process.Start(Properties.Resources.AboutProgramSiteUrl);
        }

        private void ProgramVKGroup_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start(Properties.Resources.AboutProgramVKGroupUrl);
        }

        private void ProgramIconUsedSite_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start(Properties.Resources.AboutProgramIconsUsedUrl);
        }

        private void ProgramIconUsedLicense_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Process.Start(Properties.Resources.AboutProgramIconsUsedLicenseUrl);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Wall wallAPI = new Wall();
            // The like is posted synchronously on the UI thread for the user ID saved in settings.
            bool likeResult = wallAPI.PostLike(Properties.Settings.Default.UserID);
            // A failure shows nothing; a success opens a confirmation owned by the main window.
            if (likeResult)
            {
                MessageWindow message = new MessageWindow(Properties.Resources.LikePostSuccess, MessageWindow.MessageWindowButtons.OK);
                message.Owner = MainWindow.Instance;
                message.ShowDialog();
            }
        }
    }
}
