// Stand-in for MvvmLight's DispatcherHelper (the real package is not served here): only the members VK Songs calls.
using System;
using System.Windows;

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        // Runs the action on the application's dispatcher; runs it directly when already there or when there is none.
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null) return;
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess()) action();
            else dispatcher.BeginInvoke(action);
        }
    }
}
