/*
 * Code-behind for the popular-music page: it creates the view model, whose constructor starts
 * loading the popular list, and binds it as the data context.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.VKAPI;
using VK_Songs.ViewModel.Audio;

namespace VK_Songs.Views.Audio
{
    /// <summary>
    /// Page PopularAudioView
    /// </summary>
    public partial class PopularAudioView : Page
    {
        public PopularAudioView()
        {
            InitializeComponent();

            PopularAudioViewModel model = new PopularAudioViewModel();
            DataContext = model;
        }
    }
}
