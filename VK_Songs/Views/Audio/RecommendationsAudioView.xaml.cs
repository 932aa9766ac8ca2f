/*
 * Code-behind for the recommendations page: it creates a view model, whose constructor already
 * starts fetching the stored user's recommended tracks, and binds it as data context.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.VKAPI;
using VK_Songs.Properties;
using VK_Songs.LastFMAPI;
using VK_Songs.ViewModel.Audio;

namespace VK_Songs.Views.Audio
{
    /// <summary>
    /// Page RecommendationsAudioView
    /// </summary>
    public partial class RecommendationsAudioView : Page
    {
        public RecommendationsAudioView()
        {
            InitializeComponent();

            RecommendationsAudioViewModel model = new RecommendationsAudioViewModel();
            DataContext = model;
        }
    }
}
