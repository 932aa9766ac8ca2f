/*
 * Static helpers that show MahApps Metro dialogs over MainWindow.Instance, with the button
 * captions taken from application resources.
 */
using MahApps.Metro.Controls.Dialogs;
using System.Threading.Tasks;
using System.Windows;
using Yandex.Metrica;

namespace VK_Songs.Services
{
    class ShowDialogService
    {
        /// <summary>
        /// Both message and optional title are resource keys looked up with FindResource, which
        /// throws for an unknown key. As async void, the call cannot be awaited and its exceptions
        /// cannot be caught by the caller.
        /// </summary>
        public async static void ShowMessageDialog(string resourceMessage, string resourceTitle = null)
        {
            var ok = Application.Current.FindResource("Ok") as string;
            var metroDialogSettings = new MetroDialogSettings()
            {
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true,
                AffirmativeButtonText = ok
            };

            resourceMessage = Application.Current.FindResource(resourceMessage) as string;
            if (resourceTitle != null)
            {
                resourceTitle = Application.Current.FindResource(resourceTitle) as string;
            }
            await DialogManager.ShowMessageAsync(MainWindow.Instance, resourceTitle, resourceMessage, MessageDialogStyle.Affirmative, metroDialogSettings);
        }

        /// <summary>
        /// Unlike ShowMessageDialog, the message and title are shown as given rather than looked up
        /// as keys. It returns true only for the affirmative button.
        /// </summary>
        public async static Task<bool> ShowQuestionDialog(string questionMessage, string questionTitle = null)
        {
            var ok = Application.Current.FindResource("Ok") as string;
            var cancel = Application.Current.FindResource("Cancel") as string;
            var metroDialogSettings = new MetroDialogSettings()
            {
                AnimateShow = true,
                AnimateHide = true,
                AffirmativeButtonText = ok,
                NegativeButtonText = cancel
            };

            var dialogResult = await DialogManager.ShowMessageAsync(MainWindow.Instance, questionTitle, questionMessage, MessageDialogStyle.AffirmativeAndNegative, metroDialogSettings);
            if (dialogResult == MessageDialogResult.Affirmative)
            {
                return true;
            }
            return false;
        }
    }
}
