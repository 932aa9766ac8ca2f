// Stand-in for MvvmLight's DispatcherHelper (the real package is not served here): only the members VK Songs calls.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; private set; }

        public static void Initialize()
        {
            if (UIDispatcher == null || !UIDispatcher.Thread.IsAlive)
                UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        // Runs the action on the UI dispatcher; runs it directly when already there or when there is none.
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (action == null) return;
            Dispatcher dispatcher;
            try { dispatcher = ApplicationDispatcher() ?? UIDispatcher; }
            catch (FileNotFoundException) { dispatcher = UIDispatcher; } // no PresentationFramework (e.g. Mono)
            catch (TypeLoadException) { dispatcher = UIDispatcher; }
            if (dispatcher == null || dispatcher.CheckAccess()) action();
            else dispatcher.BeginInvoke(action);
        }

        // Kept apart so that a runtime without WPF fails here, where it is caught, and not in the caller.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dispatcher ApplicationDispatcher() => Application.Current?.Dispatcher;
    }
}
