/*
 * Player control bar whose code-behind only opens the volume popup when the volume button is
 * clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace VK_Songs.Controls
{
    public partial class PlayerControlBar : UserControl
    {
        public PlayerControlBar()
        {
            InitializeComponent();
        }

        private void VolumeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeControlPopup.IsOpen = true;
        }

    }
}
