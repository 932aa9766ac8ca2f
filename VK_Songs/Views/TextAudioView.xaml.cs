/*
 * User control that shows the lyrics of one audio track. The constructor stores the track; on
 * load, the control shows artist and title, spins a progress ring while the lyrics are fetched by
 * LyricsId, then fills the text.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.Helpers;
using VK_Songs.VKAPI.Model;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для TextAudioView.xaml
    /// </summary>
    public partial class TextAudioView : UserControl
    {
        VKAPI.Model.Audio _audio;
        public TextAudioView( VKAPI.Model.Audio audio)
        {
            InitializeComponent();
            _audio = audio;
        }

        private async void TextAudioControl_Loaded(object sender, RoutedEventArgs e)
        {
            TextAudioName.Text = _audio.Artist+" - "+_audio.Title;
            LoadingProgressRing.IsActive = true;
            // The await resumes on the UI thread, so the following line can switch the ring off
            // directly.
            AudioText.Text = await VKAPI.Method.Audio.GetLyrics(_audio.LyricsId);
            LoadingProgressRing.IsActive = false;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            ShowControlHelper.Hide();
        }
    }
}
