/*
 * Basic settings page whose code-behind only creates a new SettingsViewModel and binds it as the
 * page's data context.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;

namespace VK_Songs.Views.Settings
{
    /// <summary>
    /// Логика взаимодействия для SettingsBasicView.xaml
    /// </summary>
    public partial class SettingsBasicView : Page
    {
        public SettingsBasicView()
        {
            InitializeComponent();
            SettingsViewModel settingsViewModel = new SettingsViewModel();
            this.DataContext = settingsViewModel;
        }
    }
}
