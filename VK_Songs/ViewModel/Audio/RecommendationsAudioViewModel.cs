/*
 * Loads recommended tracks for the stored user as soon as it is constructed and exposes them as
 * RecommendationsList. The work runs on a background task that sets IsLoading true before the VK
 * call and false after it.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using VK_Songs.VKAPI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace VK_Songs.ViewModel.Audio
{
    public class RecommendationsAudioViewModel: ViewModelBase
    {
        private ObservableCollection<AudioList> recommendationsList;
        private bool isLoading;

        public ObservableCollection<AudioList> RecommendationsList
        {
            get { return recommendationsList; }
            set { recommendationsList = value; RaisePropertyChanged("RecommendationsList"); }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        public RecommendationsAudioViewModel()
        {
            VKAPI.Audio audio = new VKAPI.Audio();
            Task.Factory.StartNew(() =>
            {
                IsLoading = true;
                // UserID comes from the saved settings, so the recommendations follow whichever
                // user is stored there.
                RecommendationsList = audio.RecommendationsGet(Properties.Settings.Default.UserID);
                IsLoading = false;
            });
        }
    }
}
