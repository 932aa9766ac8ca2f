/*
 * Hosts the main window. The constructor publishes the window and its navigation frame through
 * static properties so other code can navigate, then applies the saved accent and theme. Event
 * handlers move the window between taskbar and tray on minimize and forward media keys to the
 * shared player service. On load, the window may show a rating prompt and run an update check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VK_Songs.Services;
using VK_Songs.ViewModel;
using MahApps.Metro.Controls;
using System.Windows.Shell;
using MahApps.Metro;

namespace VK_Songs
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {

        public static MainWindow Instance { get; private set; }
        public static Frame NavigationFrame { get; private set; }

        public MainWindow()
        {
            InitializeComponent();

            Instance = this;
            // NavigationFrame is assigned only after InitializeComponent, because _navigationFrame
            // is created from the XAML during that call.
            NavigationFrame = _navigationFrame;

            SetWindowStyles();
        }

        private static void SetWindowStyles()
        {
            // The current theme is read first so that ChangeAppStyle keeps it while swapping the
            // accent; the saved theme is applied afterwards.
            Tuple<AppTheme, Accent> appStyle = ThemeManager.DetectAppStyle(Application.Current);
            Accent selectedAccent = ThemeManager.GetAccent(Properties.Settings.Default.ColorScheme);
            ThemeManager.ChangeAppStyle(Application.Current, selectedAccent, appStyle.Item1);
            ThemeManager.ChangeAppTheme(Application.Current, Properties.Settings.Default.AppTheme);
        }

        private void window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                if (Properties.Settings.Default.HideInSystemTray)
                {
                    // This applies only when HideInSystemTray is set: the window leaves the
                    // taskbar and the tray icon becomes the way back. Any non-minimized state
                    // undoes this.
                    this.ShowInTaskbar = false;
                    App.ThisApp.TrayIcon.Visible = true;
                }
            }
            else if (Properties.Settings.Default.HideInSystemTray)
            {
                this.ShowInTaskbar = true;
                App.ThisApp.TrayIcon.Visible = false;
            }
        }

        private void window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.MediaPreviousTrack:
                    ViewModelLocator.PlayerService.PrevAudio();
                    break;
                case Key.MediaPlayPause:
                    ViewModelLocator.PlayerService.PlayPause();
                    break;
                case Key.MediaNextTrack:
                    ViewModelLocator.PlayerService.NextAudio();
                    break;
            }
        }

        private async void window_Loaded(object sender, RoutedEventArgs e)
        {
            CheckShowLikeDialog();

            if (Properties.Settings.Default.CheckUpdates)
            {
                UpdateService update = new UpdateService();
                await update.CheckUpdate();
            }
        }

        private void CheckShowLikeDialog()
        {
            DateTime date = Properties.Settings.Default.ShowLikeDialogDate;
            // MinValue means no date has been stored yet, so the first run only schedules the
            // prompt seven days ahead. Later loads show the prompt once that date has passed.
            if (date == DateTime.MinValue)
            {
                Properties.Settings.Default.ShowLikeDialogDate = DateTime.Now.AddDays(7);
                Properties.Settings.Default.Save();
            }
            else if (DateTime.Now >= Properties.Settings.Default.ShowLikeDialogDate)
            {
                LikeService service = new LikeService();
                service.ShowDialog();
            }
        }
    }
}
