/*
 * Window view model that keeps the main window's state and geometry in application settings and
 * exposes commands for navigating between views. WindowState and the four geometry properties read
 * from and write to Properties.Settings.Default, so values bound from the view end up in those
 * settings. The constructor restores the window state from settings and then builds the commands.
 * Each navigation command points MainWindow.NavigationFrame at a relative XAML view and reports an
 * event through YandexMetrica. The settings command toggles a flyout instead of navigating.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using Yandex.Metrica;

#endregion

namespace VK_Songs.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Backing field for WindowState; its setter also copies every change into settings.
        /// </summary>
        private WindowState _windowState;
        private bool _hideInSystemTray;

        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        public WindowState WindowState
        {
            get { return _windowState; }
            set
            {
                _windowState = value;
                RaisePropertyChanged(() => WindowState);

                // Stored as the enum's integer value, which the constructor casts back. For
                // example, Maximized is stored as 2 and read back as Maximized.
                Properties.Settings.Default.WindowState = (int) value;
            }
        }

        /// <summary>
        /// This and the other geometry properties have no backing field and raise no change
        /// notification, so a setting changed elsewhere is not pushed to the view.
        /// </summary>
        public double WindowTop
        {
            get { return Properties.Settings.Default.WindowTop; }
            set { Properties.Settings.Default.WindowTop = value; }
        }

        public double WindowLeft
        {
            get { return Properties.Settings.Default.WindowLeft; }
            set { Properties.Settings.Default.WindowLeft = value; }
        }

        public double WindowWidth
        {
            get { return Properties.Settings.Default.WindowWidth; }
            set { Properties.Settings.Default.WindowWidth = value; }
        }

        public double WindowHeight
        {
            get { return Properties.Settings.Default.WindowHeight; }
            set { Properties.Settings.Default.WindowHeight = value; }
        }

        /// <summary>
        /// Held only in memory and starts as false; unlike the window properties it is never
        /// written to settings.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        public bool HideInSystemTray
        {
            get { return _hideInSystemTray; }
            set
            {
                _hideInSystemTray = value;
                RaisePropertyChanged(() => HideInSystemTray);
            }
        }

        #endregion

        #region Commands

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToMyAudioCommand { get; private set; }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToFriendsAudioCommand { get; private set; }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToGroupsAudioCommand { get; private set; }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToPopularAudioCommand { get; private set; }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToRecommendationsAudioCommand { get; private set; }

        [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public RelayCommand GoToSettingsCommand { get; private set; }

        #endregion

        public MainViewModel()
        {
            // Assigned through the property rather than the field, so it raises PropertyChanged
            // and writes the same value back into settings.
            WindowState = (WindowState) Properties.Settings.Default.WindowState;

            // Commands are created after the state is restored; until then every command property
            // is null.
            InitializeCommands();
        }

        private void InitializeCommands()
        {
            // Navigates first and then loads the stored user's music into the shared
            // MusicViewModel, so the page shown is the one fed by that view model.
            GoToMyAudioCommand = new RelayCommand(() =>
            {
                MainWindow.NavigationFrame.Navigate(new Uri("Views/MusicView.xaml", UriKind.Relative));

                ViewModelLocator.MusicViewModel.NewUser(Properties.Settings.Default.UserID,
                    MusicViewModel.Type.User);

                YandexMetrica.ReportEvent("Переход на страницу музыки пользователя.");
            });

            GoToFriendsAudioCommand = new RelayCommand(() =>
            {
                MainWindow.NavigationFrame.Navigate(new Uri("Views/FriendsView.xaml", UriKind.Relative));

                YandexMetrica.ReportEvent("Переход на страницу друзей.");
            });

            GoToGroupsAudioCommand = new RelayCommand(() =>
            {
                MainWindow.NavigationFrame.Navigate(new Uri("Views/GroupsView.xaml", UriKind.Relative));

                YandexMetrica.ReportEvent("Переход на страницу групп.");
            });

            GoToPopularAudioCommand = new RelayCommand(() =>
            {
                MainWindow.NavigationFrame.Navigate(new Uri("Views/PopularView.xaml", UriKind.Relative));

                YandexMetrica.ReportEvent("Переход на страницу популярной музыки.");
            });

            GoToRecommendationsAudioCommand = new RelayCommand(() =>
            {
                MainWindow.NavigationFrame.Navigate(new Uri("Views/RecommendationsView.xaml", UriKind.Relative));

                YandexMetrica.ReportEvent("Переход на страницу рекомендаций.");
            });

            GoToSettingsCommand = new RelayCommand(() =>
            {
                // The first flyout of the window instance is taken as the settings panel. If that
                // item is not a Flyout, the cast yields null, and the command returns without
                // toggling anything or reporting an event.
                var flyout = MainWindow.Instance.Flyouts.Items[0] as Flyout;
                if (flyout == null)
                {
                    return;
                }

                // Toggling lets the same command both open and close the panel.
                flyout.IsOpen = !flyout.IsOpen;

                // The event is reported on both opening and closing.
                YandexMetrica.ReportEvent("Переход на страницу настроек.");
            });
        }
    }
}
