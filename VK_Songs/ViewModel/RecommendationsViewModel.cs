/*
 * Loads audio recommendations for the user ID kept in the application settings and exposes them
 * for binding with a loading flag. LoadRecommendations clears the list, requests new data through
 * VKAPI and handles failures the same way as the popular and search views. PlayAudioCommand hands
 * the chosen track and a copy of the list to the shared player service.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Yandex.Metrica;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Method;
using VK_Songs.VKAPI.Model;
using VK_Songs.VKAPI.Error;
using VK_Songs.Services;
using VK_Songs.Properties;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// Модель представления рекомендаций пользователя
    /// </summary>
    public class RecommendationsViewModel : ViewModelBase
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
        /// Идет загрузка?
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        #endregion

        #region Commands

        public RelayCommand<VKAPI.Model.Audio> PlayAudioCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.RecommendationsViewModel.
        /// </summary>
        public RecommendationsViewModel()
        { 
            InitializeCommands();
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
           PlayAudioCommand = new RelayCommand<VKAPI.Model.Audio>((VKAPI.Model.Audio audio) => 
               {
                   // Expects PlayList to be set; it is null from the start of a load until the
                   // request returns, and stays null if the request fails.
                   ViewModelLocator.PlayerService.PlayAudio(audio, PlayList.ToList());
               });
        }

        /// <summary>
        /// Being async void, it cannot be awaited; the view follows it through IsLoading and
        /// PlayList.
        /// </summary>
        public async void LoadRecommendations()
        {
            ViewModelLocator.MusicViewModel.IsMyAudio = false;
            IsLoading = true;
            // Cleared first so the previous recommendations are not shown while the new request
            // runs.
            PlayList = null;
            try
            {
                // The user ID is read from Settings.Default at call time, so each load uses
                // whatever ID is stored then.
                PlayList = await VKAPI.Method.Audio.GetRecommendations(Settings.Default.UserID);
            }
            catch (HttpRequestException)
            {
                ShowDialogService.ShowMessageDialog("ErrorNotConnection", "ErrorProgramCaption");
            }
            catch (AuthorizationFailException)
            {
                Authorization.NewAuthorization();
            }
            catch (Exception exp)
            {
                ShowDialogService.ShowMessageDialog("ErrorProgram", "ErrorProgramCaption");
                YandexMetrica.ReportError("Произошла ошибка в приложении", exp);
            }
            // Reached after success and after each caught exception, so the loading indicator is
            // cleared in both cases.
            IsLoading = false;
        }

        #endregion
    }
}
