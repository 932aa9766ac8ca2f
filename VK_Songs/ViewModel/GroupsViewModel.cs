/*
 * Loads the VK groups list for a list view and opens a group's music on selection. It mirrors the
 * friends view: LoadGroups clears GroupsList, sets IsLoading for the duration of the request, and
 * turns failures into a connection message, a new authorization, or a generic error that is also
 * sent to Yandex Metrica. Selecting a group navigates to the music page and passes the group's Id
 * with Type.Group to the shared MusicViewModel.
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
    /// Модель представления списка групп
    /// </summary>
    public class GroupsViewModel : ViewModelBase
    {
        #region Fields

        private List<Group> _groupsList;
        private bool _isLoading;

        #endregion

        #region Properties

        /// <summary>
        /// Список групп
        /// </summary>
        public List<Group> GroupsList
        {
            get { return _groupsList; }
            set { _groupsList = value; RaisePropertyChanged("GroupsList"); }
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

        public RelayCommand<Group> SelectGroupCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.GroupsViewModel.
        /// </summary>
        public GroupsViewModel()
        {
            InitializeCommands();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            SelectGroupCommand = new RelayCommand<Group>((Group group) =>
                {
                    // Expects a Group parameter; a null parameter comes through as null, and
                    // group.Id would throw.
                    MainWindow.NavigationFrame.Navigate(new Uri("Views/MusicView.xaml", UriKind.Relative));
                    ViewModelLocator.MusicViewModel.NewUser(group.Id, MusicViewModel.Type.Group);
                });
        }

        /// <summary>
        /// This is async void, so the caller continues at once; results reach the view only through
        /// the property notifications.
        /// </summary>
        public async void LoadGroups()
        {
            IsLoading = true;
            // Cleared before the request, so a failed load leaves no stale groups on screen.
            GroupsList = null;
            try
            {
                GroupsList = await VKAPI.Method.Groups.Get();
            }
            catch (HttpRequestException)
            {
                ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (AuthorizationFailException)
            {
                // An expired or rejected authorization sends the user through login again rather
                // than showing a message.
                Authorization.NewAuthorization();
            }
            catch (Exception exp)
            {
                // Fallback for all other exceptions, placed after the specific catch clauses so
                // that those still take their own types.
                ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                YandexMetrica.ReportError("Произошла ошибка в приложении", exp);
            }
            // Clears the indicator after success or any handled failure; a throwing handler would
            // skip it.
            IsLoading = false;
        }

        #endregion
    }
}
