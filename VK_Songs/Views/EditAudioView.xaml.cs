/*
 * Loads its XAML and hands the audio from the constructor to the shared EditAudioViewModel,
 * replacing whatever audio it held before.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.ViewModel;
using VK_Songs.VKAPI.Model;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для EditAudioView.xaml
    /// </summary>
    public partial class EditAudioView : UserControl
    {
        public EditAudioView(VKAPI.Model.Audio audio)
        {
            InitializeComponent();

            ViewModelLocator.EditAudioViewModel.Audio = audio;
        }
    }
}
