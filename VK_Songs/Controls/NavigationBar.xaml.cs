/*
 * Top navigation bar with a search box and a set of menu toggle buttons. Pressing Enter with
 * non-empty search text navigates the main frame to the search view and starts a search through
 * the locator's search view model. Setting SelectedMenuItem to one of five known strings checks
 * the matching menu button. The change callback is static, so it reaches the buttons through the
 * static NavBar field, which is assigned at the end of the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VK_Songs.ViewModel;

namespace VK_Songs.Controls
{
    public partial class NavigationBar : UserControl
    {
        /// <summary>
        /// Static, so other classes can reach the search box without holding the control. Every
        /// constructor reassigns it, so it points at the box of the most recently built bar.
        /// </summary>
        public static TextBox AudioSearchBox { get; private set; }

        /// <summary>
        /// The null default does not invoke the callback. CheckSelectedMenuItem runs on each later
        /// change of value.
        /// </summary>
        public static readonly DependencyProperty SelectedMenuItemProperty = DependencyProperty.Register("SelectedMenuItem", typeof(object), typeof(NavigationBar), new PropertyMetadata(null, CheckSelectedMenuItem));

        public object SelectedMenuItem
        {
            get { return GetValue(SelectedMenuItemProperty); }
            set { SetValue(SelectedMenuItemProperty, value); }
        }

        /// <summary>
        /// The static callback uses this instance and ignores its sender argument.
        /// </summary>
        private static NavigationBar NavBar;

        public NavigationBar()
        {
            InitializeComponent();
            AudioSearchBox = audioSearchBox;
            NavBar = this;
        }

        /// <summary>
        /// Only the Return key does anything, and empty text returns early. For example, typing
        /// "rock" and pressing Enter navigates to SearchView.xaml and then calls
        /// StartSearch("rock").
        /// </summary>
        private void audioSearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if(audioSearchBox.Text == "")
                {
                    return;
                }
                MainWindow.NavigationFrame.Navigate(new Uri("Views/SearchView.xaml", UriKind.Relative));
                ViewModelLocator.SearchViewModel.StartSearch(audioSearchBox.Text);
            }
        }

        /// <summary>
        /// The callback only sets IsChecked = true on the matching button and never clears the
        /// others itself. Non-string values and unknown strings such as "Settings" change nothing.
        /// </summary>
        private static void CheckSelectedMenuItem(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if(e.NewValue is string)
            {
                switch (e.NewValue as string)
                {
                    case "MyAudio":
                        NavBar.MyMusicButton.IsChecked = true;
                        break;
                    case "FriendsAudio":
                        NavBar.FriendsMusicButton.IsChecked = true;
                        break;
                    case "GroupsAudio":
                        NavBar.GroupsMusicButton.IsChecked = true;
                        break;
                    case "PopularAudio":
                        NavBar.PopularMusicButton.IsChecked = true;
                        break;
                    case "RecommendationAudio":
                        NavBar.RecommendationMusicButton.IsChecked = true;
                        break;
                }
            }
        }
    }
}
