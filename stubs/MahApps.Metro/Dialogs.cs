// Stand-in for MahApps.Metro's dialogs (DialogManager and its settings/result types; the real package is not served here): only what VK Songs uses.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MetroDialogColorScheme
    {
        Theme,
        Accented
    }

    /// <summary>
    /// MahApps also has styles with auxiliary buttons; this stub has only these two.
    /// </summary>
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    /// <summary>
    /// MahApps also has Canceled and auxiliary results; here there are only these two, so Esc or
    /// closing the window gives Negative, or Affirmative when the dialog has a single button.
    /// </summary>
    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; } = "OK";
        public string NegativeButtonText { get; set; } = "Cancel";
        /// <summary>
        /// AnimateShow and AnimateHide are never read in this stub, while MahApps animates its
        /// dialogs by them.
        /// </summary>
        public bool AnimateShow { get; set; } = true;
        public bool AnimateHide { get; set; } = true;
        public MetroDialogColorScheme ColorScheme { get; set; } = MetroDialogColorScheme.Theme;
    }

    public class LoginDialogSettings : MetroDialogSettings
    {
        public string UsernameWatermark { get; set; } = "Username...";
        public string PasswordWatermark { get; set; } = "Password...";
        public Visibility NegativeButtonVisibility { get; set; } = Visibility.Collapsed;
    }

    public class LoginDialogData
    {
        public string Username { get; internal set; }
        public string Password { get; internal set; }
    }

    /// <summary>Modal dialogs shown as small windows owned by the MetroWindow.</summary>
    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            return OnUiThread(window, () =>
            {
                var buttons = new StackPanel();
                // A null settings argument is used as it is, so the first read of it throws inside
                // the dispatched call; MahApps first falls back to the window's
                // MetroDialogOptions.
                var dialog = CreateDialog(window, title, message, settings, buttons);
                AddButton(buttons, settings.AffirmativeButtonText, true, () => dialog.DialogResult = true);
                if (style == MessageDialogStyle.AffirmativeAndNegative)
                    AddButton(buttons, settings.NegativeButtonText, false, null);
                else // Esc also closes a single-button dialog (IsCancel on the default button would clash with its Click)
                    dialog.PreviewKeyDown += (s, e) => { if (e.Key == Key.Escape) dialog.Close(); };

                // The dialog is a separate modal window, and ShowDialog holds the UI thread in a
                // nested message loop until it closes; MahApps draws its dialogs as overlays
                // inside the window instead.
                bool confirmed = dialog.ShowDialog() == true;
                // A single-button dialog has only one possible answer.
                return confirmed || style == MessageDialogStyle.Affirmative ? MessageDialogResult.Affirmative : MessageDialogResult.Negative;
            });
        }

        /// <summary>Asks for a user name and password; null when cancelled.</summary>
        public static Task<LoginDialogData> ShowLoginAsync(this MetroWindow window, string title, string message, LoginDialogSettings settings = null)
        {
            return OnUiThread(window, () =>
            {
                var username = new TextBox();
                var password = new PasswordBox();
                var buttons = new StackPanel();
                // A null settings argument throws here too, where MahApps uses a new
                // LoginDialogSettings instead.
                var dialog = CreateDialog(window, title, message, settings, buttons,
                    WithWatermark(username, settings.UsernameWatermark, () => username.Text.Length == 0),
                    WithWatermark(password, settings.PasswordWatermark, () => password.Password.Length == 0));
                AddButton(buttons, settings.AffirmativeButtonText, true, () => dialog.DialogResult = true);
                AddButton(buttons, settings.NegativeButtonText, false, null).Visibility = settings.NegativeButtonVisibility;
                dialog.Loaded += (s, e) => username.Focus();

                if (dialog.ShowDialog() != true)
                    return null;
                return new LoginDialogData { Username = username.Text, Password = password.Password };
            });
        }

        // Like the real dialogs, the task completes after the call has returned: the dialog runs later on the UI thread.
        private static Task<T> OnUiThread<T>(Window window, Func<T> show)
        {
            return (window?.Dispatcher ?? Application.Current.Dispatcher).InvokeAsync(show).Task;
        }

        private static Window CreateDialog(Window owner, string title, string message, MetroDialogSettings settings,
            StackPanel buttons, params UIElement[] inputs)
        {
            var body = new StackPanel { Margin = new Thickness(24, 16, 24, 16) };
            if (!string.IsNullOrEmpty(title))
                body.Children.Add(new TextBlock { Text = title, FontSize = 24, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            if (!string.IsNullOrEmpty(message))
                body.Children.Add(new TextBlock { Text = message, FontSize = 14, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            foreach (var input in inputs)
                body.Children.Add(input);
            buttons.Orientation = Orientation.Horizontal;
            buttons.HorizontalAlignment = HorizontalAlignment.Right;
            buttons.Margin = new Thickness(0, 16, 0, 0);
            body.Children.Add(buttons);

            var dialog = new Window
            {
                Title = title ?? owner?.Title ?? string.Empty,
                Content = body,
                SizeToContent = SizeToContent.WidthAndHeight,
                MinWidth = 360,
                MaxWidth = 600,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };

            switch (settings.ColorScheme)
            {
                case MetroDialogColorScheme.Accented:
                    dialog.SetResourceReference(Control.BackgroundProperty, "AccentColorBrush");
                    dialog.Foreground = Brushes.White;
                    break;
                default:
                    dialog.SetResourceReference(Control.BackgroundProperty, "WindowBackgroundBrush");
                    dialog.SetResourceReference(Control.ForegroundProperty, "TextBrush");
                    break;
            }

            // Only a shown, non-minimised window can own the dialog; otherwise it stands alone so it stays reachable.
            if (owner != null && owner.IsVisible && owner.WindowState != WindowState.Minimized
                && new WindowInteropHelper(owner).Handle != IntPtr.Zero)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                dialog.ShowInTaskbar = true;
            }
            return dialog;
        }

        private static Button AddButton(StackPanel buttons, string text, bool isDefault, Action onClick)
        {
            var button = new Button
            {
                Content = text,
                MinWidth = 80,
                Padding = new Thickness(12, 4, 12, 4),
                Margin = new Thickness(8, 0, 0, 0),
                IsDefault = isDefault,
                IsCancel = !isDefault,
            };
            if (onClick != null)
                button.Click += (s, e) => onClick();
            buttons.Children.Add(button);
            return button;
        }

        // Overlays a grey hint on an input box while it is empty.
        private static UIElement WithWatermark(Control input, string watermark, Func<bool> isEmpty)
        {
            input.Margin = new Thickness(0, 4, 0, 4);
            input.Padding = new Thickness(2);
            var hint = new TextBlock
            {
                Text = watermark ?? string.Empty,
                Margin = new Thickness(6, 7, 6, 7),
                Opacity = 0.5,
                Foreground = Brushes.Gray,
                IsHitTestVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
            };
            RoutedEventHandler update = (s, e) => hint.Visibility = isEmpty() ? Visibility.Visible : Visibility.Collapsed;
            if (input is TextBox textBox)
                textBox.TextChanged += (s, e) => update(s, e);
            if (input is PasswordBox passwordBox)
                passwordBox.PasswordChanged += update;

            var grid = new Grid();
            grid.Children.Add(input);
            grid.Children.Add(hint);
            return grid;
        }
    }
}
