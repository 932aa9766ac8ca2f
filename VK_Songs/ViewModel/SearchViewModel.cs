/*
 * Runs an audio search for a query and exposes the results for binding, with a loading flag and a
 * caption built from the query. StartSearch sets the caption, fetches results through VKAPI and
 * handles failures like the popular and recommendations views, but does not clear the previous
 * results first. PlayAudioCommand hands the chosen track and a copy of the results to the shared
 * player service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Method;
using VK_Songs.VKAPI.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using Yandex.Metrica;
using VK_Songs.VKAPI.Error;
using VK_Songs.Services;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// Модель представления поиска
    /// </summary>
    public class SearchViewModel : ViewModelBase
    {
        #region Fields

        private List<VKAPI.Model.Audio> _playList;
        private bool _isLoading;
        private bool _informationMessageVisible;
        private string _informationMessage;
        private string _searchQuery;

        #endregion

        #region Properties

        /// <summary>
        /// Список аудиозаписей
        /// </summary>
        public List<VKAPI.Model.Audio> PlayList
        {
            get { return _playList; }
            set { _playList = value; RaisePropertyChanged("PlayList"); }
        }

        /// <summary>
        /// Идет загрузка?
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        /// <summary>
        /// Видимость информационного сообщения
        /// </summary>
        public bool InformationMessageVisible
        {
            get { return _informationMessageVisible; }
            set { _informationMessageVisible = value; RaisePropertyChanged("InformationMessageVisible"); }
        }

        /// <summary>
        /// Текст информационного сообщения
        /// </summary>
        public string InformationMessage
        {
            get { return _informationMessage; }
            set { _informationMessage = value; RaisePropertyChanged("InformationMessage"); }
        }

        /// <summary>
        /// Строка поиска
        /// </summary>
        public string SearchQuery
        {
            get { return _searchQuery; }
            set { _searchQuery = value; RaisePropertyChanged("SearchQuery"); }
        }

        #endregion

        #region Commands

        public RelayCommand<VKAPI.Model.Audio> PlayAudioCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.SearchViewModel.
        /// </summary>
        public SearchViewModel()
        { 
            InitializeCommands();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
           PlayAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) => 
               {
                   // Expects PlayList to be set; it stays null until the first search succeeds.
                   // ToList gives the player its own list, so a later search does not alter the
                   // queue it received.
                   ViewModelLocator.PlayerService.PlayAudio(audio, PlayList.ToList());
               });
        }

        /// <summary>
        /// Being async void, it cannot be awaited; the view follows it through IsLoading,
        /// SearchQuery and PlayList.
        /// </summary>
        public async void StartSearch(string query)
        {
            ViewModelLocator.MusicViewModel.IsMyAudio = false;
            // The caption is made by inserting the query into the format string stored under the
            // application resource key SearchQuery.
            SearchQuery = string.Format((string)Application.Current.FindResource("SearchQuery"), query);
            IsLoading = true;
            try {
                // PlayList is not cleared before this call, so the previous results stay visible
                // during the request and remain if it fails.
                PlayList = await VKAPI.Method.Audio.Search(query);
            }
            catch (HttpRequestException)
            {
                // A network failure shows the connection error dialog and leaves the earlier
                // results in place.
                ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (AuthorizationFailException)
            {
                // An authorization failure starts a new authorization instead of showing a dialog.
                Authorization.NewAuthorization();
            }
            catch (Exception exp)
            {
                ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                // Other failures are shown as a generic error and reported to Yandex Metrica with
                // the exception.
                YandexMetrica.ReportError("Произошла ошибка в приложении", exp);
            }
            // Reached after success and after each caught exception, so the loading indicator is
            // cleared in both cases.
            IsLoading = false;
        }

        #endregion
    }
}
