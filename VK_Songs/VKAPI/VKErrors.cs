/*
 * Maps an error code from an XML reply to a UI reaction; codes not listed are ignored.
 */
namespace VK_Songs.VKAPI {
    using System.IO.IsolatedStorage;
    using System.Net;
    using System.Windows;
    using VK_Songs.ViewModel;
    using GalaSoft.MvvmLight.Threading;

    static class VKErrors {
        public static void Error(string code) {
            switch (code) {
                case "5":
                    // CheckBeginInvokeOnUI runs the action at once on the UI thread, or queues it
                    // there from any other thread. That way the new authorization and the switch
                    // to the user's audio happen on the UI thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(
                        () => {
                            Authorization.NewAuthorization();
                            ViewModelLocator.MainViewModel.GoToMyAudioCommand.Execute(null);
                        }
                    );
                    break;
                // Accepted with no reaction, the same as any code not listed.
                case "10":
                    break;
                case "15":
                    Services.ShowErrorService.ShowPanel(Properties.Resources.VKError15, null);
                    break;
                case "200":
                    Services.ShowErrorService.ShowPanel(Properties.Resources.VKError200, null);
                    break;
                case "201":
                    Services.ShowErrorService.ShowPanel(Properties.Resources.VKError201, null);
                    break;
            }
        }
    }
}
