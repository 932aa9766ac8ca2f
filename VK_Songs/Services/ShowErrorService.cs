/*
 * Reports application errors to Yandex Metrica and shows them to the user in one of two ways.
 * ShowWindow opens a modal ErrorView owned by the main window. ShowPanel writes the message into
 * the music view model's information banner.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using Yandex.Metrica;
using VK_Songs.Views;
using VK_Songs.ViewModel;

namespace VK_Songs.Services
{
    static class ShowErrorService
    {
        public static void ShowWindow(string Message, Exception exc)
        {
            Counter.ReportError("Ошибка в приложении.", exc);
            var handler = new Action(() =>
            {
                ErrorView view = new ErrorView(Message);
                view.Owner = MainWindow.Instance;
                view.ShowDialog();
            });

            // Moves the dialog onto the UI thread so ShowWindow can be called from background
            // tasks; on the UI thread the handler runs at once.
            DispatcherHelper.CheckBeginInvokeOnUI(handler);
        }

        public static void ShowPanel(string Message, Exception exc = null)
        {
            // The exception is optional here, so message-only notices are shown without being
            // reported.
            if (exc != null)
            {
                Counter.ReportError("Ошибка в приложении.", exc);
            }
            ViewModelLocator.MusicViewModel.InformationMessageVisible = true;
            ViewModelLocator.MusicViewModel.InformationMessage = Message;
        }
    }
}
