/*
 * Holds process-wide state for the program. The constructor publishes the instance through ThisApp
 * so other windows can reach the tray icon. Startup creates that icon only when HideInSystemTray
 * is set, then starts metrics and loads user data. Exit reports to metrics, disposes the icon and
 * saves settings.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Yandex.Metrica;

namespace VK_Songs
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public NotifyIcon TrayIcon { get; private set; }

        public static App ThisApp { get; private set; }

        public App()
        {
            ThisApp = this;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (VK_Songs.Properties.Settings.Default.HideInSystemTray)
            {
                InitializeTrayIcon();     
            }

            YandexMetrica.Start(0u); // Metrica app id placeholder

            VKAPI.UserData.Load();
            VKAPI.Method.Stats.TrackVisitor();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            YandexMetrica.ReportExit();
            if (TrayIcon != null)
            {
                TrayIcon.Dispose();
            }
            VK_Songs.Properties.Settings.Default.Save();
        }

        public void InitializeTrayIcon()
        {
            // Returning early keeps repeated calls from creating a second icon and attaching a
            // second Click handler.
            if (TrayIcon != null)
            {
                return;
            }
            TrayIcon = new System.Windows.Forms.NotifyIcon();
            TrayIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The icon starts hidden; MainWindow shows it when the window is minimized.
            TrayIcon.Visible = false;
            TrayIcon.Click += TrayIcon_Click;
        }

        private void TrayIcon_Click(object sender, EventArgs e)
        {
            // Reverses the minimize-to-tray step by bringing the window back and hiding the icon.
            MainWindow.Show();
            TrayIcon.Visible = false;
            if (MainWindow.WindowState == WindowState.Minimized)
            {
                MainWindow.WindowState = WindowState.Normal;
            }
        }

    }
}
