/*
 * Runs the updater's window: once the window loads it starts the update through the shared view
 * model from ViewModelLocator, and pressing a mouse button on it drags the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Updater.ViewModel;

namespace Updater
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.Main.StartUpdate();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
