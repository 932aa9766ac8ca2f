/*
 * Holds editable copies of one VK audio record's fields for an edit form. Setting Audio copies
 * artist, title, genre and the search flag into bindable properties and starts fetching the
 * lyrics. Save sends the edited values, and only when the call reports success writes them back
 * into the shared record and refreshes that record's row in the music playlist. Both commands
 * close the form through ShowControlHelper.Hide.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using VK_Songs.Helpers;
using VK_Songs.VKAPI;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// Модель представления редактирования аудиозаписи
    /// </summary>
    public class EditAudioViewModel : ViewModelBase
    {
        #region Fields

        private VKAPI.Model.Audio _audio;
        private string _artist;
        private string _title;
        private string _text;
        private string _genreId;
        /// <summary>
        /// A bool for the checkbox; the record itself stores the flag as "1" or "0".
        /// </summary>
        private bool _noSearch;

        #endregion

        #region Properties

        /// <summary>
        /// Редактируемая аудиозапись
        /// </summary>
        public VKAPI.Model.Audio Audio
        {
            get { return _audio; }
            // The value must not be null, because its fields are read at once. Edits go to the
            // copies, so the record stays unchanged until Save succeeds.
            set
            {
                _audio = value;
                Artist = value.Artist;
                Title = value.Title;
                GenreId = value.GenreId;
                // Any value other than "1", including null, reads as unchecked.
                NoSearch = value.NoSearch == "1";
                LoadText();
            }
        }

        /// <summary>
        /// Исполнитель
        /// </summary>
        public string Artist
        {
            get { return _artist; }
            set { _artist = value; RaisePropertyChanged("Artist"); }
        }

        /// <summary>
        /// Название
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged("Title"); }
        }

        /// <summary>
        /// Текст песни
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; RaisePropertyChanged("Text"); }
        }

        /// <summary>
        /// Жанры
        /// </summary>
        public Dictionary<string, string> Genres { get { return VKData.GetGenres(); } }

        /// <summary>
        /// Id выбранного жанра
        /// </summary>
        public string GenreId
        {
            get { return _genreId; }
            set { _genreId = value; RaisePropertyChanged("GenreId"); }
        }

        /// <summary>
        /// Не выводить в поиске
        /// </summary>
        public bool NoSearch
        {
            get { return _noSearch; }
            set { _noSearch = value; RaisePropertyChanged("NoSearch"); }
        }

        #endregion

        #region Commands

        public RelayCommand SaveCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Создает новый экземпляр класса ViewModel.EditAudioViewModel.
        /// </summary>
        public EditAudioViewModel()
        {
            SaveCommand = new RelayCommand(() => Save());
            CancelCommand = new RelayCommand(() => ShowControlHelper.Hide());
        }

        #endregion

        #region Methods

        /// <summary>
        /// This is async void, started from the Audio setter. Text is cleared first so an earlier
        /// record's lyrics do not linger, and any exception from GetLyrics leaves Text null.
        /// </summary>
        private async void LoadText()
        {
            Text = null;
            try
            {
                // A null LyricsId skips the request, and Text stays null.
                if (_audio.LyricsId != null)
                {
                    Text = await VKAPI.Method.Audio.GetLyrics(_audio.LyricsId);
                }
            }
            catch
            {
            }
        }

        private async void Save()
        {
            // Converts back to the "1"/"0" form that both AudioEdit and the record use.
            string noSearch = NoSearch ? "1" : "0";
            // The call is awaited before anything local changes, so a false result leaves the
            // record as it was.
            bool result = await VKAPI.Method.Audio.AudioEdit(_audio.OwnerId, _audio.Id, Artist, Title, Text, GenreId, noSearch);

            if (result)
            {
                _audio.Artist = Artist;
                _audio.Title = Title;
                _audio.GenreId = GenreId;
                _audio.NoSearch = noSearch;

                var playList = ViewModelLocator.MusicViewModel.PlayList;
                // A null playlist, or a record not found in it, gives -1 and skips the refresh.
                int index = playList == null ? -1 : playList.IndexOf(_audio);
                if (index >= 0)
                {
                    // Та же запись на том же месте не перерисовывается: убираем и вставляем заново
                    playList.RemoveAt(index);
                    playList.Insert(index, _audio);
                }
            }

            // Reached whether result is true or false, so the form closes either way.
            ShowControlHelper.Hide();
        }

        #endregion
    }
}
