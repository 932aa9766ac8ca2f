/*
 * Page whose load handler asks the shared popular view model from ViewModelLocator to load popular
 * audio, passing null as its argument, each time the page loads.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для PopularView.xaml
    /// </summary>
    public partial class PopularView : Page
    {
        public PopularView()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.PopularViewModel.LoadPopular(null);
        }
    }
}
