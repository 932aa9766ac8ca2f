/*
 * Simple modal message box with OK and Cancel buttons, either of which can be hidden. The caller
 * reads MessageWindowDialogResult after ShowDialog returns. It is true for OK and false for
 * Cancel. It is also false when the window is closed any other way, because that is the property's
 * default.
 */
using System.Windows;
using System.Windows.Controls;

namespace VK_Songs.Views
{
    /// <summary>
    /// Логика взаимодействия для MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : Window
    {
        /// <summary>
        /// Selects which buttons the constructor leaves visible.
        /// </summary>
        public enum MessageWindowButtons
        {
            OK,
            Cancel,
            OKCancel
        }

        
        /// <summary>
        /// Set only by the two button handlers, just before each closes the window.
        /// </summary>
        public bool MessageWindowDialogResult { get; private set; }
        public MessageWindow(string Message, MessageWindowButtons Buttons)
        {
            InitializeComponent();
            MessageText.Text = Message;
            switch (Buttons)
            {
                case MessageWindowButtons.OK:
                    ButtonCancel.Visibility = Visibility.Collapsed;
                    break;
                case MessageWindowButtons.Cancel:
                    ButtonOK.Visibility = Visibility.Collapsed;
                    break;
                // Both buttons stay visible for OKCancel.
                case MessageWindowButtons.OKCancel:
                    break;
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            MessageWindowDialogResult = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            MessageWindowDialogResult = false;
            this.Close();
        }
    }
}
