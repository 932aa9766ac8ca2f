/*
 * Page that shows results for the query passed to its constructor: it binds a new SearchViewModel
 * and starts the search straight away.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.VKAPI;
using VK_Songs.ViewModel.Audio;

namespace VK_Songs.Views.Audio
{
    /// <summary>
    /// Логика взаимодействия для SearchResultView.xaml
    /// </summary>
    public partial class SearchResultView : Page
    {
        SearchViewModel searchViewModel;
        public SearchResultView(string Query)
        {
            InitializeComponent();
            searchViewModel = new SearchViewModel();
            this.DataContext = searchViewModel;
            // The search starts after DataContext is set, so the bindings see the cleared list and
            // the loading flag.
            searchViewModel.StartSearch(Query);
        }

    }
}
