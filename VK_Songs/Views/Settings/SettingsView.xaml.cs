/*
 * Settings page that binds a SettingsViewModel instance of its own as data context, separate from
 * the one the basic settings page creates.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;

namespace VK_Songs.Views.Settings
{
    /// <summary>
    /// Логика взаимодействия для SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Page
    {
        public SettingsView()
        {
            InitializeComponent();
            SettingsViewModel settingsViewModel = new SettingsViewModel();
            this.DataContext = settingsViewModel;
        }
    }
}
