/*
 * Backs the settings screen. Most properties read and write Properties.Settings.Default directly,
 * while a few fields hold Last.fm login and VK profile state for display. The constructor builds
 * the theme and accent menus from ThemeManager, wires the commands, derives the Last.fm login flag
 * from stored values, and starts an asynchronous VK profile load. Turning scrobbling on goes
 * through CheckLoginScrobblingLastFm, which opens a login dialog when no session key is stored. An
 * empty, cancelled or failed login sets ScrobblingLastFm back to false. Each menu item carries a
 * command that replaces only the accent or only the base theme and keeps the rest of the current
 * style.
 */
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MahApps.Metro;
using MahApps.Metro.Controls;

namespace VK_Songs.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        public SettingsViewModel()
        {
            // Each theme item takes its border from the theme's BlackColorBrush resource and its
            // fill from WhiteColorBrush. The "as Brush" cast leaves a property null when the
            // resource is not a Brush.
            AppThemes = ThemeManager.AppThemes.Select(a => new AppThemeMenuData { Name = a.Name, BorderColorBrush = a.Resources["BlackColorBrush"] as Brush, ColorBrush = a.Resources["WhiteColorBrush"] as Brush }).ToList();
            AccentColors = ThemeManager.Accents.Select(a => new AccentColorMenuData() { Name = a.Name, ColorBrush = a.Resources["AccentColorBrush"] as Brush }).ToList();
            InitializeCommands();
            ScrobblingCheck();
            // LoadVKUser is async void, so the constructor returns before the name and photo
            // arrive. The property setters raise change notifications when they are filled in
            // later.
            LoadVKUser();
        }

        private void InitializeCommands()
        {
            ExitLastFmCommand = new RelayCommand(() => ExitLastFm());
            ExitVKCommand = new RelayCommand(() => VKExit());
            // Posts a resource text to the wall of the stored user ID. The success toast appears
            // only when Post returns true, and nothing is shown otherwise.
            ShareFriendsCommand = new RelayCommand(async () => { var res = await VKAPI.Method.Wall.Post(Properties.Settings.Default.UserID, (string)Application.Current.FindResource("LikeShareFriendsText")); if (res){var success = new Views.ToastNotificationView((string) Application.Current.FindResource("LikeShareOrJoinGroupSuccess"));success.Show();} });
        }

        public List<AppThemeMenuData> AppThemes { get; set; }

        public AppThemeMenuData SelectedAppTheme
        {
            get
            {
                // Matches the stored theme name against the menu. List.Find returns null when no
                // item matches, so the binding then shows no selection.
                return AppThemes.Find(t => t.Name == Properties.Settings.Default.AppTheme);
            }

            set
            {
                // Expects a non-null item, because its Name is read without a check.
                Properties.Settings.Default.AppTheme = value.Name;
                RaisePropertyChanged("SelectedAppTheme");
            }
        }

        public List<AccentColorMenuData> AccentColors { get; set; }

        public AccentColorMenuData SelectedAccentColors
        {
            get
            {
                // Returns null when the stored ColorScheme name matches no accent.
                return AccentColors.Find(c => c.Name == Properties.Settings.Default.ColorScheme);
            }
            set
            {
                Properties.Settings.Default.ColorScheme = value.Name;
                RaisePropertyChanged("SelectedAccentColors");
            }
        }

        /// <summary>
        /// These plain pass-through properties raise no change notification, so a binding only sees
        /// values written through the UI or read at load.
        /// </summary>
        public bool VKSetBroadcast
        {
            get { return Properties.Settings.Default.VKSetBroadcast; }
            set { Properties.Settings.Default.VKSetBroadcast = value; }
        }

        public bool ShowArtistPhotoInBackground
        {
            get { return Properties.Settings.Default.ShowArtistPhotoInBackground; }
            set { Properties.Settings.Default.ShowArtistPhotoInBackground = value; }
        }

        public bool HideInSystemTray
        {
            get { return Properties.Settings.Default.HideInSystemTray; }
            set
            {
                // The tray icon is created the first time this option is turned on. Turning the
                // option off does not remove an existing icon.
                if (value && App.ThisApp.TrayIcon == null)
                    App.ThisApp.InitializeTrayIcon();

                Properties.Settings.Default.HideInSystemTray = value;
            }
        }

        public bool ShowAudioNotification
        {
            get { return Properties.Settings.Default.ShowAudioNotification; }
            set { Properties.Settings.Default.ShowAudioNotification = value; }
        }

        public bool CheckUpdates
        {
            get { return Properties.Settings.Default.CheckUpdates; }
            set { Properties.Settings.Default.CheckUpdates = value; }
        }

        public bool ScrobblingLastFm
        {
            get { return Properties.Settings.Default.ScrobblingLastFm; }
            set
            {
                // The login check runs before the value is stored. LastFmLogin is async void and
                // returns at its first await, so the value true is written at once. If the login
                // later fails or is cancelled, this setter runs again with false, and
                // CheckLoginScrobblingLastFm(false) then does nothing.
                CheckLoginScrobblingLastFm(value);

                Properties.Settings.Default.ScrobblingLastFm = value;

                RaisePropertyChanged("ScrobblingLastFm");
            }
        }

        /// <summary>
        /// Not persisted. ScrobblingCheck sets it at construction, and login and exit update it
        /// afterwards.
        /// </summary>
        private bool _lastFmUserLogin;

        public bool LastFmUserLogin
        {
            get { return _lastFmUserLogin; }
            set
            {
                _lastFmUserLogin = value;
                RaisePropertyChanged("LastFmUserLogin");
            }
        }

        public string LastFmUserName
        {
            get { return Properties.Settings.Default.LastFmUserName; }
            set
            {
                Properties.Settings.Default.LastFmUserName = value;
                RaisePropertyChanged("LastFmUserName");
            }
        }

        private bool _lastFmAuthWaiting;
        /// <summary>
        /// True only while GetMobileSession is awaited, so the view can show progress.
        /// </summary>
        public bool LastFmAuthWaiting
        {
            get { return _lastFmAuthWaiting; }
            set { _lastFmAuthWaiting = value; RaisePropertyChanged("LastFmAuthWaiting"); }
        }

        private string _vkUserFirstName;
        public string VKUserFirstName { get { return _vkUserFirstName; } set { _vkUserFirstName = value; RaisePropertyChanged("VKUserFirstName"); } }

        private string _vkUserLastName;
        public string VKUserLastName { get { return _vkUserLastName; } set { _vkUserLastName = value; RaisePropertyChanged("VKUserLastName"); } }

        private string _vkUserPhoto;
        public string VKUserPhoto { get { return _vkUserPhoto; }
            set { _vkUserPhoto = value; RaisePropertyChanged("VKUserPhoto"); } }

        public RelayCommand ExitLastFmCommand { get; private set; }

        public RelayCommand ExitVKCommand { get; private set; }

        public RelayCommand ShareFriendsCommand { get; private set; }

        private void ScrobblingCheck()
        {
            // Both a stored session key and a stored user name must be non-empty strings for the
            // user to count as logged in.
            if (Properties.Settings.Default.LastFmSessionKey != "" && Properties.Settings.Default.LastFmUserName != "")
            {
                // Writes back the same value, but raises LastFmUserName's change notification.
                LastFmUserName = Properties.Settings.Default.LastFmUserName;
                LastFmUserLogin = true;
            }
            else
                LastFmUserLogin = false;
        }

        public void CheckLoginScrobblingLastFm(bool isOn)
        {
            if (isOn)
            {
                // A null or empty session key counts as missing. An existing key skips the dialog,
                // so re-enabling scrobbling needs no new login.
                if (Properties.Settings.Default.LastFmSessionKey == "" || Properties.Settings.Default.LastFmSessionKey == null)
                    LastFmLogin();
            }
        }

        public async void LastFmLogin()
        {
            // Changes the main window's shared dialog options, not a setting local to this dialog.
            MainWindow.Instance.MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;

            var mySettings = new LoginDialogSettings
            {
                UsernameWatermark = (string)MainWindow.Instance.FindResource("UserName"),
                PasswordWatermark = (string)MainWindow.Instance.FindResource("Password"),
                AffirmativeButtonText = (string)MainWindow.Instance.FindResource("Login"),
                NegativeButtonVisibility = Visibility.Visible,
                NegativeButtonText = (string)MainWindow.Instance.FindResource("Cancel")
            };

            var result = await MainWindow.Instance.ShowLoginAsync((string)MainWindow.Instance.FindResource("SettingsLastFmAccount"), (string)MainWindow.Instance.FindResource("SettingsLastFmNeedLogin"), mySettings);

            if (result != null)
            {
                // An empty user name or password stops before any network call, switches
                // scrobbling off and shows a message looked up by resource key.
                if (result.Username == "" || result.Username == null)
                {
                    ScrobblingLastFm = false;
                    Services.ShowDialogService.ShowMessageDialog("SettingsLastFmDoNotEnterYouLogin");
                    return;
                }

                if (result.Password == "" || result.Password == null)
                {
                    ScrobblingLastFm = false;
                    Services.ShowDialogService.ShowMessageDialog("SettingsLastFMDoNotEnterYouPassword");
                    return;
                }

                LastFmAuthWaiting = true;
                // The flag is cleared right after the await, whatever session key comes back.
                var sessionKey = await LastFMAPI.Method.Auth.GetMobileSession(result.Username, result.Password);
                LastFmAuthWaiting = false;

                if (sessionKey != null)
                {
                    Properties.Settings.Default.LastFmSessionKey = sessionKey;

                    LastFmUserLogin = true;
                    // The displayed name is re-read from settings, not taken from result.Username.
                    LastFmUserName = Properties.Settings.Default.LastFmUserName;
                }
                else
                {
                    // A null session key means authentication failed, so scrobbling is switched
                    // off again.
                    ScrobblingLastFm = false;
                    Services.ShowDialogService.ShowMessageDialog("SettingsLastFmLoginFailed");
                }
            }
            else
                ScrobblingLastFm = false;
        }

        private void ExitLastFm()
        {
            // Only the session key is cleared. LastFmUserName stays in settings, so
            // ScrobblingCheck will not report a login until a new key is stored.
            Properties.Settings.Default.LastFmSessionKey = "";
            ScrobblingLastFm = false;
            LastFmUserLogin = false;
        }

        private async void LoadVKUser()
        {
            var user = await VKAPI.Method.Users.Get(Properties.Settings.Default.UserID);
            // When no user comes back, the profile fields keep their earlier values, which are
            // null at startup.
            if (user != null)
            {
                VKUserFirstName = user.FirstName;
                VKUserLastName = user.LastName;
                VKUserPhoto = user.Photo_50;
            }
        }

        private void VKExit()
        {
            try
            {
                string pathCookies = Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
                // Deletes the *.txt files in the user's Cookies folder. A file that raises
                // IOException is skipped and the loop goes on.
                string[] cookies = System.IO.Directory.GetFiles(pathCookies, "*.txt");
                foreach (string cookie in cookies)
                {
                    try
                    {
                        System.IO.File.Delete(cookie);
                    }
                    catch (System.IO.IOException)
                    {
                    }
                }

                // Clears the token and marks authorization as needed before the flyout is toggled
                // and a new authorization starts.
                Properties.Settings.Default.AccessToken = null;
                Properties.Settings.Default.AuthorizationNeed = true;
                var flyout = MainWindow.Instance.Flyouts.Items[0] as Flyout;
                // When the first flyout is not a Flyout, the method returns here and
                // NewAuthorization is never called.
                if (flyout == null)
                    return;

                // This toggles IsOpen rather than setting it, so the result depends on the
                // flyout's current state.
                flyout.IsOpen = !flyout.IsOpen; VKAPI.Authorization.NewAuthorization();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The constructor sets BorderColorBrush only for app-theme items. For accent items it stays
    /// null.
    /// </summary>
    public class AccentColorMenuData
    {
        public string Name { get; set; }

        public Brush BorderColorBrush { get; set; }

        public Brush ColorBrush { get; set; }

        private ICommand changeAccentCommand;

        public ICommand ChangeAccentCommand
        {
            get
            {
                // The command is created on first access and cached. It can always execute.
                return this.changeAccentCommand ?? (this.changeAccentCommand = new Models.SimpleCommand
                {
                    CanExecuteDelegate = x => true,
                    ExecuteDelegate = x => this.DoChangeTheme(x)
                });
            }
        }

        protected virtual void DoChangeTheme(object sender)
        {
            var theme = ThemeManager.DetectAppStyle(Application.Current);
            var accent = ThemeManager.GetAccent(this.Name);
            // Item1 of the detected style is the current base theme, which is kept while this
            // item's accent is applied.
            ThemeManager.ChangeAppStyle(Application.Current, accent, theme.Item1);
        }
    }

    public class AppThemeMenuData : AccentColorMenuData
    {
        protected override void DoChangeTheme(object sender)
        {
            var theme = ThemeManager.DetectAppStyle(Application.Current);
            var appTheme = ThemeManager.GetAppTheme(this.Name);
            // Keeps the current accent (Item2) and swaps in the base theme named by this item.
            ThemeManager.ChangeAppStyle(Application.Current, theme.Item2, appTheme);
        }
    }
}
