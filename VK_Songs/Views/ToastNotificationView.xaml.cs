/*
 * Popup window that shows up to three text lines and an optional image near the top right of the
 * work area. A five-second timer and the close button both start the same HideAnimation
 * storyboard, and that animation's completion stops the timer and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для ToastNotificationView.xaml
    /// </summary>
    public partial class ToastNotificationView : Window
    {
        DispatcherTimer _timer;
        #region  Constructor
        public ToastNotificationView(string Line1 = null, string Line2 = null, string Line3 = null, string ImageUrl = null)
        {
            InitializeComponent();
            // Sits 350 units left of the work area's right edge and 75 below the top; for example,
            // a 1920-wide work area gives Left 1570.
            Left = SystemParameters.WorkArea.Width - 350;
            Top = 75;
            line1.Text = Line1;
            line2.Text = Line2;
            line3.Text = Line3;
            if (ImageUrl != null)
            {
                System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImageUrl));
                toastImage.Source = image;
            }
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromSeconds(5);
            _timer.Tick += _timer_Tick;
            _timer.Start();
        }
        #endregion

        private void _timer_Tick(object sender, EventArgs e)
        {
            System.Windows.Media.Animation.Storyboard sb = (System.Windows.Media.Animation.Storyboard)FindResource("HideAnimation");
            sb.Begin(this);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Animation.Storyboard sb = (System.Windows.Media.Animation.Storyboard)FindResource("HideAnimation");
            sb.Begin(this);
        }

        private void HideAnimation_Completed(object sender, EventArgs e)
        {
            // The timer is stopped before closing so it does not tick against a closed window.
            _timer.Stop();
            this.Close();
        }
    }
}
