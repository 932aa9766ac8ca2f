/*
 * Modal error dialog that shows a message and offers two ways out: restarting the application or
 * shutting it down.
 */
using System.Windows;
using System.Windows.Controls;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для ErrorView.xaml
    /// </summary>
    public partial class ErrorView : Window
    {
        public ErrorView(string ErrorDescription)
        {
            InitializeComponent();
            ErrorMessage.Text = ErrorDescription;
        }

        private void RestartButton_Click(object sender, RoutedEventArgs e)
        {
            // Starts a new process from the application's own executable path, then shuts this one
            // down, which amounts to a restart.
            System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
            Application.Current.Shutdown();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
    }
}
