/*
 * Dialog that asks the user to like the application's wall post. It remembers whether the user
 * chose never to see it again and when to show it next. Both Like and Cancel push the next showing
 * 14 days out and close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VK_Songs.VKAPI;
using VK_Songs.Properties;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для LikeWindow.xaml
    /// </summary>
    public partial class LikeWindow : Window
    {
        public LikeWindow()
        {
            InitializeComponent();
        }

        private void NoShow_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked; the
            // setting is saved immediately.
            if (NoShow.IsChecked == true)
                Properties.Settings.Default.NoShowLikeWindow = true;
            else
                Properties.Settings.Default.NoShowLikeWindow = false;

            Properties.Settings.Default.Save();
        }

        private void Like_Click(object sender, RoutedEventArgs e)
        {
            Wall wallAPI = new Wall();
            bool likeResult = wallAPI.PostLike(Properties.Settings.Default.UserID);

            // The dialog is hidden before the confirmation appears, and the confirmation is owned
            // by the main window.
            this.Hide();

            // A failed like shows nothing, but the next prompt is still postponed.
            if (likeResult)
            {
                MessageWindow message = new MessageWindow(Properties.Resources.LikePostSuccess, MessageWindow.MessageWindowButtons.OK);
                message.Owner = MainWindow.Instance;
                message.ShowDialog();
            }

            AddDate();
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            AddDate();
            this.Close();
        }

        private void AddDate()
        {
            // The next prompt is due at the current time plus 14 days.
            Properties.Settings.Default.ShowLikeDialogDate = DateTime.Now.AddDays(14);
            Properties.Settings.Default.Save();
        }

    }
}
