/*
 * Page whose load handler asks the shared friends view model from ViewModelLocator to load
 * friends. The page holds no data itself, so the load repeats each time the handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для FriendsView.xaml
    /// </summary>
    public partial class FriendsView : Page
    {
        public FriendsView()
        {
            InitializeComponent();
        }

        private void FriendsPage_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.FriendsViewModel.LoadFriends();
        }
    }
}
