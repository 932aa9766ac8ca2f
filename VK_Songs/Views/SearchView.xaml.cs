using System.Windows.Controls;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для SearchView.xaml
    /// </summary>
    public partial class SearchView : Page
    {
        /// <summary>
        /// No event handlers here; only the component initialisation runs.
        /// </summary>
        public SearchView()
        {
            InitializeComponent();
        }
    }
}
