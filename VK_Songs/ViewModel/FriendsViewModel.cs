/*
 * Loads the VK friends list for a list view and opens a friend's music when one is picked.
 * LoadFriends clears the list and raises IsLoading around the await. It maps failures to a
 * connection message, a fresh authorization, or a generic error that is also reported to Yandex
 * Metrica. Picking a friend navigates the main frame to the music page and passes the friend's Id
 * with Type.Friend to the shared MusicViewModel.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Yandex.Metrica;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Model;
using VK_Songs.VKAPI.Error;
using VK_Songs.Services;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// Модель представления списка друзей
    /// </summary>
    public class FriendsViewModel : ViewModelBase
    {
        #region Fields

        private List<Friend> _friendsList;
        private bool _isLoading;

        #endregion

        #region Properties

        /// <summary>
        /// Список друзей
        /// </summary>
        public List<Friend> FriendsList
        {
            get { return _friendsList; }
            set { _friendsList = value; RaisePropertyChanged("FriendsList"); }
        }

        /// <summary>
        /// Идет загрузка?
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        #endregion

        #region Commands

        public RelayCommand<Friend> SelectFriendCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.FriendsViewModel.
        /// </summary>
        public FriendsViewModel()
        {
            InitializeCommands();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            SelectFriendCommand = new RelayCommand<Friend>((Friend friend) =>
                {
                    // The parameter must be a Friend; a null parameter arrives as null, and
                    // friend.Id would then throw.
                    MainWindow.NavigationFrame.Navigate(new Uri("Views/MusicView.xaml", UriKind.Relative));
                    ViewModelLocator.MusicViewModel.NewUser(friend.Id, MusicViewModel.Type.Friend);
                });
        }

        /// <summary>
        /// This is async void, so callers cannot await it; the view follows progress through the
        /// IsLoading and FriendsList change notifications.
        /// </summary>
        public async void LoadFriends()
        {
            IsLoading = true;
            // Clearing first keeps an earlier list from showing during the load, and the list
            // stays empty after any failure.
            FriendsList = null;
            try
            {
                FriendsList = await VKAPI.Method.Friends.Get();
            }
            catch (HttpRequestException)
            {
                ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (AuthorizationFailException)
            {
                // An authorization failure starts a new login instead of showing an error dialog.
                Authorization.NewAuthorization();
            }
            catch (Exception exp)
            {
                // Anything that is neither a network nor an authorization error lands here; the
                // order of the catch clauses matters, since Exception would otherwise swallow
                // both.
                ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                YandexMetrica.ReportError("Произошла ошибка в приложении", exp);
            }
            // Runs after success and after each handled case, clearing the loading indicator; it
            // is skipped only if a handler itself throws.
            IsLoading = false;
        }

        #endregion
    }
}
