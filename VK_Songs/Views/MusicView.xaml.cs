/*
 * Page whose load handler shows the signed-in user's own audio through the shared music view
 * model, but only on the first load that finds a valid login.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.Properties;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для MusicView.xaml
    /// </summary>
    public partial class MusicView : Page
    {
        /// <summary>
        /// Static, so it is shared by every MusicView instance and the user's list is requested
        /// once per run.
        /// </summary>
        private static bool firstLoaded = true;
        public MusicView()
        {
            InitializeComponent();         
        }

        private void MusicPage_Loaded(object sender, RoutedEventArgs e)
        {
            // CheckAuthorization runs first and navigates to login when it fails, leaving
            // firstLoaded true so a later load can still fetch the list.
            if (Authorization.CheckAuthorization() && firstLoaded)
            {
                firstLoaded = false;
                ViewModelLocator.MusicViewModel.NewUser(Properties.Settings.Default.UserID, MusicViewModel.Type.User);
            }
        }

    }
}
