/*
 * Holds the state behind the music pages and fills it from the VK API, with every property raising
 * a change notification so the views follow along. NewUser fixes the owner id and navigation
 * flags, then loads that owner's tracks; until it runs, userId is null for the loaders that use
 * it. Each loader follows the same path: hide the old message, null the list, set the loading
 * flag, await one API call, then either publish the list or turn known exceptions into an inline
 * message, a dialog or re-authorization, and finally clear the flag. The album popup loads albums
 * for the same userId, and picking an album reloads tracks filtered by that album. Track changes
 * raised by the shared player service run through ChangedAudio, which refreshes the cover,
 * optional artist photo, broadcast, scrobbling and the minimized-window toast.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Windows;

namespace VK_Songs.ViewModel
{
    /// <summary>ViewModel для страниц с музыкой</summary>
    public class MusicViewModel : ViewModelBase
    {
        /// <summary>
        /// Id пользователя для которого загружать аудиозаписи
        /// </summary>
        string userId;
        /// <summary>
        /// Set to null at the start of every load so the view empties, then replaced by a new
        /// collection. DeleteAudio edits it in place and relies on ObservableCollection
        /// notifications instead of a property change.
        /// </summary>
        private ObservableCollection<VKAPI.Model.Audio> _playList;
        /// <summary>Список аудиозаписей пользователя</summary>
        public ObservableCollection<VKAPI.Model.Audio> PlayList
        {
            get { return _playList; }
            set
            {
                // There is no equality check, so every assignment notifies, including the null
                // assignments each loader makes before its request.
                _playList = value;
                RaisePropertyChanged("PlayList");
            }
        }

        /// <summary>
        /// A plain List, so the view only updates when LoadAlbums replaces the whole list, not when
        /// items change.
        /// </summary>
        private List<VKAPI.Model.Album> _albumsList;
        /// <summary>Список альбомов пользователя</summary>
        public List<VKAPI.Model.Album> AlbumsList
        {
            get { return _albumsList; }
            set
            {
                _albumsList = value;
                RaisePropertyChanged("AlbumsList");
            }
        }

        /// <summary>
        /// Set to true by NewUser for Type.User and by LoadMusic when userId matches the stored
        /// UserID. The wall, news and faves loaders always set it to false.
        /// </summary>
        private bool _isMyAudio;
        /// <summary>Модель собирается отображать моё аудио?</summary>
        public bool IsMyAudio
        {
            get { return _isMyAudio; }
            set
            {
                _isMyAudio = value;
                RaisePropertyChanged("IsMyAudio");
            }
        }

        /// <summary>
        /// Stays true from before the request until after the catch blocks, so it covers both the
        /// success path and every handled failure.
        /// </summary>
        private bool _isLoading;
        /// <summary>Аудио загружается?</summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Shared by all four track loaders through ShowInformationMessage. Each loader hides it
        /// first so a message from an earlier load does not linger over new results.
        /// </summary>
        private bool _informationMessageVisible;
        /// <summary>Видимость сообщения информирования</summary>
        public bool InformationMessageVisible
        {
            get { return _informationMessageVisible; }
            set
            {
                _informationMessageVisible = value;
                RaisePropertyChanged("InformationMessageVisible");
            }
        }

        private string _informationMessage;
        /// <summary>Отображаемое сообщение информирования</summary>
        public string InformationMessage
        {
            get { return _informationMessage; }
            set
            {
                _informationMessage = value;
                RaisePropertyChanged("InformationMessage");
            }
        }

        /// <summary>
        /// Loading flag for the album popup, kept apart from IsLoading so the album list and the
        /// track list can load independently.
        /// </summary>
        private bool _isAlbumsLoading;
        /// <summary>
        /// Альбомы загружаются?
        /// </summary>
        public bool IsAlbumsLoading
        {
            get { return _isAlbumsLoading; }
            set
            {
                _isAlbumsLoading = value;
                RaisePropertyChanged("IsAlbumsLoading");
            }
        }

        /// <summary>
        /// The popup has its own message pair, so album errors do not overwrite the message shown
        /// on the track page.
        /// </summary>
        private bool _albumsInformationMessageVisible;
        /// <summary>Видимость сообщения информирования</summary>
        public bool AlbumsInformationMessageVisible
        {
            get { return _albumsInformationMessageVisible; }
            set
            {
                _albumsInformationMessageVisible = value;
                RaisePropertyChanged("AlbumsInformationMessageVisible");
            }
        }

        private string _albumsInformationMessage;
        /// <summary>Отображаемое сообщение информирования в окне альбомов</summary>
        public string AlbumsInformationMessage
        {
            get { return _albumsInformationMessage; }
            set
            {
                _albumsInformationMessage = value;
                RaisePropertyChanged("AlbumsInformationMessage");
            }
        }

        /// <summary>
        /// Holds either a cover URL returned by Last.fm or the logo path
        /// "/Resources/Images/Logo.png". ChangedAudio compares against that exact path to decide
        /// whether the toast gets an image.
        /// </summary>
        private string _albumCoverImage;
        /// <summary>
        /// Изображение альбома
        /// </summary>
        public string AlbumCoverImage
        {
            get { return _albumCoverImage; }
            set
            {
                _albumCoverImage = value;
                RaisePropertyChanged("AlbumCoverImage");
            }
        }

        /// <summary>
        /// Only written when a lookup succeeds, so a failed lookup leaves the previous artist's
        /// photo in place.
        /// </summary>
        private string _artistPhotoImage;
        /// <summary>
        /// Фотография исполнителя
        /// </summary>
        public string ArtistPhotoImage
        {
            get { return _artistPhotoImage; }
            set
            {
                _artistPhotoImage = value;
                RaisePropertyChanged("ArtistPhotoImage");
            }
        }

        /// <summary>
        /// True only after NewUser with Type.User; friend and group pages get the reduced
        /// navigation.
        /// </summary>
        private bool _showFullMusicNavigation;
        /// <summary>
        /// Нужно ли отображать полную навигацию по музыке?
        /// </summary>
        public bool ShowFullMusicNavigation
        {
            get { return _showFullMusicNavigation; }
            set
            {
                _showFullMusicNavigation = value;
                RaisePropertyChanged("ShowFullMusicNavigation");
            }
        }

        /// <summary>
        /// Holds one of the keys "MyAudio", "FriendsAudio" or "GroupsAudio", assigned in NewUser.
        /// </summary>
        private string _navigationBarMenuItem;
        /// <summary>Выбранный пункт навигации</summary>
        public string NavigationBarMenuItem
        {
            get { return _navigationBarMenuItem; }
            set
            {
                _navigationBarMenuItem = value;
                RaisePropertyChanged("NavigationBarMenuItem");
            }
        }

        /// <summary>Загрузить свои аудиозаписи</summary>
        public RelayCommand LoadPageMusicCommand { get; private set; }
        /// <summary>Загрузить аудиозаписи со стены</summary>
        public RelayCommand LoadWallMusicCommand { get; private set; }
        /// <summary>Загрузить аудиозаписи с новостей</summary>
        public RelayCommand LoadNewsMusicCommand { get; private set; }
        /// <summary>Загрузить аудиозаписи из избранного</summary>
        public RelayCommand LoadFavesMusicCommand { get; private set; }
        /// <summary>Показать список альбомов</summary>
        public RelayCommand ShowAlbumPopupCommand { get; private set; }
        /// <summary>Скрыть список альбомов</summary>
        public RelayCommand HideAlbumPopupCommand { get; private set; }
        /// <summary>Выбран альбом</summary>
        public RelayCommand<VKAPI.Model.Album> SelectedAlbumCommand { get; private set; }
        /// <summary>Поиск аудиозаписей</summary>
        public RelayCommand SearchAudioCommand { get; private set; }
        /// <summary>Воспроизведение аудиозаписи</summary>
        public RelayCommand<VKAPI.Model.Audio> PlayAudioCommand { get; private set; }
        /// <summary>Добавить аудиозапись</summary>
        public RelayCommand<VKAPI.Model.Audio> AddAudioCommand { get; private set; }
        /// <summary>Удалить аудиозапись</summary>
        public RelayCommand<VKAPI.Model.Audio> DeleteAudioCommand { get; private set; }
        /// <summary>Загрузить текст</summary>
        public RelayCommand<VKAPI.Model.Audio> TextAudioCommand { get; private set; }
        /// <summary>Редактировать аудиозапись</summary>
        public RelayCommand<VKAPI.Model.Audio> EditAudioCommand { get; private set; }

        /// <summary>Создание экземпляра MusicViewModel</summary>
        public MusicViewModel()
        {
            InitializeCommands();

            // Subscribing here means cover, broadcast, scrobble and toast react to every track
            // change in the player service, whichever page started playback.
            ViewModelLocator.PlayerService.ChangeCurrentAudio += ChangedAudio;

            // Starts on the same logo path that UpdateAlbumImage falls back to, so the "no cover"
            // check in ChangedAudio holds before the first track plays.
            AlbumCoverImage = "/Resources/Images/Logo.png";
        }

        /// <summary>Инициализация комманд</summary>
        private void InitializeCommands()
        {
            LoadPageMusicCommand = new RelayCommand(() =>
            {
                // Called with no album id, so the whole track list of the current userId is
                // loaded.
                LoadMusic();
            });

            LoadWallMusicCommand = new RelayCommand(() =>
            {
                LoadWallMusic();
            });

            LoadNewsMusicCommand = new RelayCommand(() =>
            {
                LoadNewsMusic();
            });

            LoadFavesMusicCommand = new RelayCommand(() =>
            {
                LoadFavesMusic();
            });

            ShowAlbumPopupCommand = new RelayCommand(() =>
            {
                // The popup is shown first. LoadAlbums returns at its first await, so the popup
                // appears at once with IsAlbumsLoading set while the request is still running.
                Helpers.ShowControlHelper.Show(typeof(Views.AlbumsView), null);
                LoadAlbums();
            });

            HideAlbumPopupCommand = new RelayCommand(() =>
            {
                Helpers.ShowControlHelper.Hide();
            });

            SearchAudioCommand = new RelayCommand(() =>
            {
                // Navigation happens before the search starts, using the text currently in the
                // navigation bar's search box; SearchViewModel runs the actual query.
                MainWindow.NavigationFrame.Navigate(new Uri("Views/SearchView.xaml", UriKind.Relative));
                ViewModelLocator.SearchViewModel.StartSearch(Controls.NavigationBar.AudioSearchBox.Text);
            });

            PlayAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) =>
            {
                // ToList hands the player a separate List, so later deletions or reloads of
                // PlayList do not change the queue it already holds.
                ViewModelLocator.PlayerService.PlayAudio(audio, PlayList.ToList());
            });

            AddAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) =>
            {
                AddAudio(audio);
            });

            DeleteAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) =>
            {
                DeleteAudio(audio);
            });

            TextAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) =>
            {
                // Opens an overlay view and passes the track as its parameter; this view model
                // does no loading for it.
                Helpers.ShowControlHelper.Show(typeof(Views.TextAudioView), audio);
            });

            SelectedAlbumCommand = new RelayCommand<VKAPI.Model.Album>((VKAPI.Model.Album album) =>
            {
                // Reloads tracks for the same userId filtered to this album. LoadMusic returns at
                // its first await, so the popup is hidden while the tracks are still loading.
                LoadMusic(album.Id);
                HideAlbumPopupCommand.Execute(null);
            });

            EditAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) =>
            {
                Helpers.ShowControlHelper.Show(typeof(Views.EditAudioView), audio);
            });
        }

        /// <summary>Возможные типы данных</summary>
        public enum Type { User, Friend, Group }

        /// <summary>
        /// Регистрация нового юзера
        /// </summary>
        /// <param name="Id">Id пользователя</param>
        public void NewUser(string Id, Type type)
        {
            // A value outside the three cases leaves userId and the flags as they were, and the
            // load at the end still runs.
            switch (type)
            {
                case Type.User:
                    userId = Id;
                    IsMyAudio = true;
                    NavigationBarMenuItem = "MyAudio";
                    ShowFullMusicNavigation = true;
                    break;
                case Type.Friend:
                    userId = Id;
                    IsMyAudio = false;
                    NavigationBarMenuItem = "FriendsAudio";
                    ShowFullMusicNavigation = false;
                    break;
                case Type.Group:
                    // Community ids are passed to the VK API as negative owner ids, so group "123"
                    // is stored as "-123". LoadMusic, LoadWallMusic and LoadAlbums all use this
                    // prefixed value.
                    userId = "-" + Id;
                    IsMyAudio = false;
                    NavigationBarMenuItem = "GroupsAudio";
                    ShowFullMusicNavigation = false;
                    break;
            }

            // Every NewUser call ends with a full, unfiltered load of the new owner's tracks.
            LoadMusic();
        }

        /// <summary>
        /// Загрузка аудиозаписей
        /// </summary>
        /// <param name="albumId">Альбом из которого загружаем аудиозаписи</param>
        public async void LoadMusic(string albumId = null)
        {
            // This only ever raises the flag and never lowers it. For example, NewUser with
            // Type.Friend and the logged-in user's own id still ends with IsMyAudio true.
            if (Properties.Settings.Default.UserID == userId)
            {
                IsMyAudio = true;
            }

            // The order is: hide the old message, null the list so the view clears, then show the
            // loading indicator.
            InformationMessageVisible = false;
            PlayList = null;
            IsLoading = true;

            try
            {
                // A null albumId fetches all of the owner's tracks; a non-null one comes from
                // SelectedAlbumCommand.
                List<VKAPI.Model.Audio> list = await VKAPI.Method.Audio.Get(userId, albumId);
                PlayList = new ObservableCollection<VKAPI.Model.Audio>(list);

                // An empty result keeps an empty, non-null collection, and the message is shown
                // over it.
                if (PlayList.Count == 0)
                {
                    ShowInformationMessage("PlayListIsEmpty");
                }
            }
            catch (HttpRequestException)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (VKAPI.Error.AuthorizationFailException)
            {
                // An authorization failure starts a new authorization instead of showing a
                // message, and PlayList stays null.
                VKAPI.Authorization.NewAuthorization();
            }
            catch (VKAPI.Error.AudioAccessDeniedException)
            {
                ShowInformationMessage("ErrorAudioAccessDenied");
            }
            catch (VKAPI.Error.AlbumAccessDeniedException)
            {
                // Only this loader handles album access errors, because only it can request a
                // specific album.
                ShowInformationMessage("AlbumAudioAccessDenied");
            }
            catch (VKAPI.Error.VKAccessDeniedException)
            {
                ShowInformationMessage("ErrorAccessDenied");
            }
            catch (Exception ex)
            {
                // Any exception without its own catch gets the generic error dialog and is also
                // reported to Yandex Metrica.
                Services.ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                Yandex.Metrica.YandexMetrica.ReportError("Произошла ошибка в приложении", ex);
            }

            // Runs after every handled path, so the indicator is cleared on success and on each
            // caught exception.
            IsLoading = false;
        }

        /// <summary>Загрузка аудиозаписей со стены</summary>
        private async void LoadWallMusic()
        {
            // Sets IsMyAudio to false without the UserID check that LoadMusic makes, even when
            // userId is the logged-in user.
            IsMyAudio = false;
            InformationMessageVisible = false;
            IsLoading = true;
            PlayList = null;

            try
            {
                // Reads the wall of the owner chosen by the last NewUser call, using the negative
                // id for groups.
                List<VKAPI.Model.Audio> list = await VKAPI.Method.Wall.GetAudio(userId);
                PlayList = new ObservableCollection<VKAPI.Model.Audio>(list);

                if (PlayList.Count == 0)
                {
                    ShowInformationMessage("PlayListIsEmpty");
                }
            }
            catch (HttpRequestException)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (VKAPI.Error.AuthorizationFailException)
            {
                VKAPI.Authorization.NewAuthorization();
            }
            catch (VKAPI.Error.AudioAccessDeniedException)
            {
                ShowInformationMessage("ErrorAudioAccessDenied");
            }
            catch (VKAPI.Error.VKAccessDeniedException)
            {
                ShowInformationMessage("ErrorAccessDenied");
            }
            catch (Exception ex)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                Yandex.Metrica.YandexMetrica.ReportError("Произошла ошибка в приложении", ex);
            }

            IsLoading = false;
        }

        /// <summary>Загрузка аудиозаписей с новостей</summary>
        private async void LoadNewsMusic()
        {
            IsMyAudio = false;
            InformationMessageVisible = false;
            IsLoading = true;
            PlayList = null;

            try
            {
                // The news feed takes no owner id, so this loader ignores userId.
                List<VKAPI.Model.Audio> list = await VKAPI.Method.News.GetAudio();
                PlayList = new ObservableCollection<VKAPI.Model.Audio>(list);

                if (PlayList.Count == 0)
                {
                    ShowInformationMessage("PlayListIsEmpty");
                }
            }
            catch (HttpRequestException)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (VKAPI.Error.AuthorizationFailException)
            {
                VKAPI.Authorization.NewAuthorization();
            }
            catch (VKAPI.Error.AudioAccessDeniedException)
            {
                // This loader has fewer dedicated catches than LoadMusic; exceptions without one
                // fall to the generic handler below.
                ShowInformationMessage("ErrorAudioAccessDenied");
            }
            catch (Exception ex)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                Yandex.Metrica.YandexMetrica.ReportError("Произошла ошибка в приложении", ex);
            }

            IsLoading = false;
        }

        /// <summary>Загрузка списка альбомов</summary>
        private async void LoadAlbums()
        {
            // Mirrors the track loaders but uses the popup's own flags and message, leaving
            // PlayList untouched.
            AlbumsInformationMessageVisible = false;
            AlbumsList = null;
            IsAlbumsLoading = true;

            try
            {
                List<VKAPI.Model.Album> list = await VKAPI.Method.Audio.GetAlbums(userId);
                AlbumsList = list;

                if (AlbumsList.Count == 0)
                {
                    AlbumsInformationMessageVisible = true;
                    // The message is set directly on the album properties because
                    // ShowInformationMessage only writes the track-page pair.
                    AlbumsInformationMessage = Application.Current.FindResource("AlbumListIsEmpty") as String;
                }
            }
            catch (HttpRequestException)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (VKAPI.Error.AuthorizationFailException)
            {
                VKAPI.Authorization.NewAuthorization();
            }
            catch (VKAPI.Error.AlbumAccessDeniedException)
            {
                AlbumsInformationMessageVisible = true;
                AlbumsInformationMessage = Application.Current.FindResource("ErrorAlbumAccessDenied") as String;
            }
            catch (VKAPI.Error.VKAccessDeniedException)
            {
                AlbumsInformationMessageVisible = true;
                AlbumsInformationMessage = Application.Current.FindResource("ErrorAccessDenied") as String;
            }
            catch (Exception ex)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                Yandex.Metrica.YandexMetrica.ReportError("Произошла ошибка в приложении", ex);
            }

            IsAlbumsLoading = false;
        }

        /// <summary>Загрузка аудиозаписей из избранного</summary>
        private async void LoadFavesMusic()
        {
            IsMyAudio = false;
            InformationMessageVisible = false;
            IsLoading = true;
            PlayList = null;

            try
            {
                // Faves, like news, do not depend on userId.
                List<VKAPI.Model.Audio> list = await VKAPI.Method.Fave.GetAudio();
                PlayList = new ObservableCollection<VKAPI.Model.Audio>(list);

                if (PlayList.Count == 0)
                {
                    ShowInformationMessage("PlayListIsEmpty");
                }
            }
            catch (HttpRequestException)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (VKAPI.Error.AuthorizationFailException)
            {
                // Only connection and authorization failures have their own handling here; every
                // other error goes to the generic dialog and report.
                VKAPI.Authorization.NewAuthorization();
            }
            catch (Exception ex)
            {
                Services.ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                Yandex.Metrica.YandexMetrica.ReportError("Произошла ошибка в приложении", ex);
            }

            IsLoading = false;
        }

        /// <summary>
        /// Отобразить сообщение информирования
        /// </summary>
        /// <param name="resourceMessage">Ключ к сообщениею информирования</param>
        private void ShowInformationMessage(string resourceMessage)
        {
            // FindResource looks the key up in the application's resources and throws if the key
            // is missing; the cast to string requires the resource to be a string.
            InformationMessageVisible = true;
            InformationMessage = (string)Application.Current.FindResource(resourceMessage);
        }

        /// <summary>Добавить аудиозапись</summary>
        private async void AddAudio(VKAPI.Model.Audio audio)
        {
            // Sends the track's id and owner id to the API. Only a true result shows the toast; a
            // false result gives no feedback.
            bool result = await VKAPI.Method.Audio.AudioAdd(audio.Id, audio.OwnerId);

            if (result)
            {
                Views.ToastNotificationView toast = new Views.ToastNotificationView(Application.Current.FindResource("AudioAdded") as string, null, null, null);
                toast.Show();
            }
        }

        /// <summary>Удалить аудиозапись</summary>
        private async void DeleteAudio(VKAPI.Model.Audio audio)
        {
            // Inserts "Artist - Title" into the resource's format string. For example, artist "A"
            // and title "B" fill the placeholder with "A - B".
            string text = String.Format(Application.Current.FindResource("DeleteAudioQuestion") as string, audio.Artist + " - " + audio.Title);
            bool result = await Services.ShowDialogService.ShowQuestionDialog(text, Application.Current.FindResource("DeleteAudioQuestionTitle") as string);

            if (result)
            {
                // The track is removed from the local list only after the server confirms the
                // deletion, so the view updates without a reload.
                if (await VKAPI.Method.Audio.AudioDelete(audio.Id, audio.OwnerId))
                {
                    PlayList.Remove(audio);
                }
            }
        }

        /// <summary>
        /// Аудиозапись изменилась
        /// </summary>
        private async void ChangedAudio(object sender, EventArgs e)
        {
            // The track is read from the player service rather than from the event arguments.
            VKAPI.Model.Audio audio = ViewModelLocator.PlayerService.CurrentAudio;
            // The cover update starts without being awaited, so the broadcast, photo and scrobble
            // calls run while the cover request is in flight.
            System.Threading.Tasks.Task albumImageUpdate = UpdateAlbumImage(audio);

            if (Properties.Settings.Default.VKSetBroadcast)
            {
                // Called without awaiting, so the handler continues immediately.
                VKAPI.Method.Audio.SetBroadcast(audio.Id, audio.OwnerId);
            }

            if (Properties.Settings.Default.ShowArtistPhotoInBackground)
            {
                UpdateArtistPhotoImage(audio);
            }

            // Scrobbles only when scrobbling is enabled and a Last.fm session key is stored.
            if (Properties.Settings.Default.ScrobblingLastFm && Properties.Settings.Default.LastFmSessionKey != null)
            {
                LastFMAPI.Method.Track.Scrobble(audio.Artist, audio.Title);
            }

            // The toast appears only when the setting is on and the main window is minimized.
            if (Properties.Settings.Default.ShowAudioNotification && MainWindow.Instance.WindowState == System.Windows.WindowState.Minimized)
            {
                // Waits for the cover so the toast can show the new track's image rather than the
                // previous one.
                await albumImageUpdate;
                // CurrentAudio is read again after the await, so if the track changed in between,
                // the toast shows the newer title. The logo path is turned into null, so the toast
                // shows no image when no cover was found.
                Views.ToastNotificationView toast = new Views.ToastNotificationView(ViewModelLocator.PlayerService.CurrentAudio.Title, ViewModelLocator.PlayerService.CurrentAudio.Artist, null, AlbumCoverImage != "/Resources/Images/Logo.png" ? AlbumCoverImage : null);

                toast.Show();
            }
        }

        /// <summary>
        /// Обновить обложку альбома
        /// </summary>
        /// <param name="audio">Текущая аудиозапись</param>
        private async System.Threading.Tasks.Task UpdateAlbumImage(VKAPI.Model.Audio audio)
        {
            // The fetched value is assigned before the null check, so bindings briefly see null
            // before the fallback replaces it with the logo path.
            AlbumCoverImage = await LastFMAPI.Method.Track.GetCover(audio.Artist, audio.Title);

            if (AlbumCoverImage == null)
            {
                AlbumCoverImage = "/Resources/Images/Logo.png";
            }
        }

        /// <summary>
        /// Обновить фотографию исполнителя
        /// </summary>
        /// <param name="audio">Текущая аудиозапись</param>
        private async void UpdateArtistPhotoImage(VKAPI.Model.Audio audio)
        {
            try
            {
                var client = new Xbox.Music.MusicClient("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET");
                var contentResults = await client.Find(audio.Artist, 25, true, true, true);
                // First throws when the search returns no artists; the empty catch then leaves
                // ArtistPhotoImage unchanged, as it does for any other failure in the lookup.
                var firstArtist = contentResults.Artists.Items.First();

                ArtistPhotoImage = firstArtist.ImageUrl;
            }
            catch { }
        }
    }
}
