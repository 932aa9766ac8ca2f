/*
 * Code-behind for the settings flyout. Six mouse-down handlers each pass a fixed web address to
 * Process.Start, which opens it with the system's default handler. The logo handler plays a
 * storyboard resource.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media.Animation;
using VK_Songs.Properties;
using VK_Songs.ViewModel;

namespace VK_Songs.Controls
{
    public partial class SettingsFlyoutControl : UserControl
    {
        public SettingsFlyoutControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is attached to MouseDown, so a press of any mouse button opens the page, not
        /// just a left click.
        /// </summary>
        private void VKGroupLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://community.example/page");
        }

        private void MahappsLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://mahapps.com");
        }

        private void ModernUIIconsLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://modernuiicons.com");
        }

        private void ModernUIIconsLicenseLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("https://github.com/Templarian/WindowsIcons/blob/master/WindowsPhone/license.txt");
        }

        private void EntypoIconsLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://entypo.com");
        }

        private void EntypoIconsLicenseLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("https://creativecommons.org/licenses/by-sa/4.0/");
        }

        private void Logo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // FindResource searches this control's resources, then its ancestors and the
            // application, and it throws if no LogoClickAnimation key is found.
            Storyboard LogoClickAnimation = (Storyboard)FindResource("LogoClickAnimation");
            // Passing this resolves the storyboard's target names within this control's name
            // scope.
            LogoClickAnimation.Begin(this);
        }
    }
}
