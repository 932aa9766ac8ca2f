/*
 * Page whose load handler asks the shared recommendations view model from ViewModelLocator to load
 * recommendations. The page keeps no data itself, so this repeats on every load.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для RecommendationsView.xaml
    /// </summary>
    public partial class RecommendationsView : Page
    {
        public RecommendationsView()
        {
            InitializeComponent();
        }

        private void RecommendationsPage_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.RecommendationsViewModel.LoadRecommendations();
        }
    }
}
