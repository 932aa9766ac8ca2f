/*
 * Code-behind for the audio page that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.LastFMAPI;
using VK_Songs.ViewModel;

namespace VK_Songs.Views
{
    public partial class AudioView : Page
    {
        public AudioView()
        {
            InitializeComponent();
        }
    }
}
