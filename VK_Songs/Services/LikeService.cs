using VK_Songs.Views;

namespace VK_Songs.Services
{
    /// <summary>
    /// Сервис окна "Нравится программа?"
    /// </summary>
    public class LikeService
    {
        /// <summary>
        /// Показать окно, если пользователь не отказался от него
        /// </summary>
        public void ShowDialog()
        {
            // The opt-out setting is read on every call, so once it is set the window stays hidden
            // until the setting is cleared.
            if (Properties.Settings.Default.NoShowLikeWindow)
            {
                return;
            }

            LikeWindow window = new LikeWindow();
            // With the main window as owner, the dialog stays on top of it and ShowDialog blocks
            // until it closes.
            window.Owner = MainWindow.Instance;
            window.ShowDialog();
        }
    }
}
