/*
 * Runs an audio search for a query and exposes the results and a formatted heading to the search
 * results page. StartSearch takes the music view out of its own-audio mode and hides its
 * information message. It then fetches the results on a background task while IsLoading is true.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using VK_Songs.VKAPI;
using GalaSoft.MvvmLight;
using VK_Songs.Properties;

namespace VK_Songs.ViewModel.Audio
{
    public class SearchViewModel: ViewModelBase
    {
        private ObservableCollection<AudioList> resultList;
        private string searchQuery;
        private bool isLoading;

        public ObservableCollection<AudioList> ResultList
        {
            get { return resultList; }
            set { resultList = value; RaisePropertyChanged("ResultList"); }
        }

        public string SearchQuery
        {
            get { return searchQuery; }
            set { searchQuery = value; RaisePropertyChanged("SearchQuery"); }
        }
        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        public void StartSearch(string query)
        {
            ViewModelLocator.MusicViewModel.IsMyAudio = false;
            ViewModelLocator.MusicViewModel.InformationMessageVisible = false;
            // Resources.SearchQuery is a format string, and its first placeholder receives the raw
            // query.
            SearchQuery = String.Format(Resources.SearchQuery, query);

            VKAPI.Audio audio = new VKAPI.Audio();
            // The old results are cleared first, so a previous search's tracks don't stay on
            // screen while the new search runs.
            ResultList = null;

            Task.Factory.StartNew(() =>
            {
                IsLoading = true;
                ResultList = audio.AudioSearch(query);
                IsLoading = false;
            });
        }
    }
}
