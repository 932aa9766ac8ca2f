/*
 * Drives the popular-music page: it loads the popular track list on construction and lets the user
 * pick a genre to reload it. ShowGenresCommand hides the music view's information message and
 * opens the genre picker. SelectGenreCommand closes the picker and reloads with the chosen genre.
 * Loading runs on a background task that sets IsLoading around the API call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VK_Songs.VKAPI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace VK_Songs.ViewModel.Audio
{
    public class PopularAudioViewModel : ViewModelBase
    {
        private ObservableCollection<AudioList> popularList;
        private bool isLoading;
        private bool showGenres;

        public RelayCommand ShowGenresCommand { get; private set; }
        public RelayCommand<string> SelectGenreCommand { get; private set; }

        public ObservableCollection<AudioList> PopularList
        {
            get { return popularList; }
            set { popularList = value; RaisePropertyChanged("PopularList"); }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; RaisePropertyChanged("IsLoading"); }
        }

        public bool ShowGenres
        {
            get { return showGenres; }
            set { showGenres = value; RaisePropertyChanged("ShowGenres"); }
        }

        /// <summary>
        /// Display names come from the values of VKData's genre map, and each read builds a new
        /// list.
        /// </summary>
        public List<string> GenresList
        {
            get { return VKData.GetGenres().Values.ToList(); }
        }

        public PopularAudioViewModel()
        {
            InitializeCommand();
            LoadPopularMusic();
        }
        /// <summary>
        /// genre arrives as a display name and is mapped back to its key before the request; null
        /// is passed through unchanged.
        /// </summary>
        private void LoadPopularMusic(string genre = null)
        {
            if (genre != null)
                genre = VKData.GetGenreKey(genre);

            VKAPI.Audio audio = new VKAPI.Audio();
            // The task sets IsLoading and PopularList itself, so bound views see the loading state
            // and then the new list through change notifications.
            Task.Factory.StartNew(() =>
            {
                IsLoading = true;
                PopularList = audio.PopularGet(genre);
                IsLoading = false;
            });

        }
        private void InitializeCommand()
        {
            ShowGenresCommand = new RelayCommand(() =>
                {
                    ViewModelLocator.MusicViewModel.InformationMessageVisible = false;
                    ShowGenres = true;
                });
            // The command parameter is the display name chosen from GenresList.
            SelectGenreCommand = new RelayCommand<string>((genre) =>
                {
                    ShowGenres = false;
                    LoadPopularMusic(genre);
                });
        }
    }
}
