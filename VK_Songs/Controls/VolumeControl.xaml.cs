/*
 * Volume control; its code-behind only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using VK_Songs.Properties;

namespace VK_Songs.Controls
{
    public partial class VolumeControl : UserControl
    {
        public VolumeControl()
        {
            InitializeComponent();
        }
    }
}
