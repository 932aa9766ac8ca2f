/*
 * Loads the popular audio chart, optionally filtered by a genre picked from GenresList, and
 * exposes it for binding with a loading flag. SelectGenreCommand runs LoadPopular, which clears
 * the list, fetches a new one through VKAPI and handles failures. PlayAudioCommand hands the
 * chosen track and a copy of the list to the shared player service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Method;
using VK_Songs.VKAPI.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Yandex.Metrica;
using VK_Songs.VKAPI.Error;
using VK_Songs.Services;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// Модель представления популярной музыки
    /// </summary>
    public class PopularViewModel : ViewModelBase
    {
        #region Fields

        private List<VKAPI.Model.Audio> _playList;
        private bool _isLoading;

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
        /// Список жанров
        /// </summary>
        public List<string> GenresList { get { return VKData.GetGenres().Values.ToList(); } }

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

        public RelayCommand<string> SelectGenreCommand { get; private set; }
        public RelayCommand<VKAPI.Model.Audio> PlayAudioCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.PopularViewModel.
        /// </summary>
        public PopularViewModel()
        { 
            InitializeCommands();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            SelectGenreCommand = new RelayCommand<string>((string genre) => 
                {
                    LoadPopular(genre);
                });
            PlayAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) => 
                {
                    // Expects PlayList to be set, since it is null while LoadPopular runs; ToList
                    // gives the player its own list, so a later reload does not alter the queue it
                    // received.
                    ViewModelLocator.PlayerService.PlayAudio(audio, PlayList.ToList());
                });
        }

        /// <summary>
        /// Being async void, it cannot be awaited; callers see progress only through IsLoading and
        /// PlayList.
        /// </summary>
        public async void LoadPopular(string genre = null)
        {
            ViewModelLocator.MusicViewModel.IsMyAudio = false;
            IsLoading = true;
            // Cleared first so no stale tracks show during the request, and the list stays null if
            // it fails.
            PlayList = null;
            // The genre arrives as a display name from GenresList and is turned into its key by
            // VKData.GetGenreKey; a null genre skips this and is passed to GetPopular as null.
            if (genre != null) genre = VKData.GetGenreKey(genre);
            try
            {
                PlayList = await VKAPI.Method.Audio.GetPopular(genre);
            }
            catch (HttpRequestException)
            {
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
