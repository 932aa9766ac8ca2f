/*
 * Page whose load handler asks the shared groups view model from ViewModelLocator to load groups.
 * The page keeps no data itself, so the load repeats each time the handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для GroupsView.xaml
    /// </summary>
    public partial class GroupsView : Page
    {
        public GroupsView()
        {
            InitializeComponent();
        }

        private void GroupsPage_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.GroupsViewModel.LoadGroups();
        }
    }
}
