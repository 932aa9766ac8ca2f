using System.Windows;

namespace Updater
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    using System.Diagnostics;
    using Yandex.Metrica;

    public partial class App : Application
    {
        // placeholder for the Yandex Metrica application id
        const uint MetricaAppId = 0;

        private void Application_Startup(object sender, StartupEventArgs e)
        {       
            Counter.Start(MetricaAppId);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            Counter.ReportExit();
            // Kills the process after the exit report, so no foreground thread still running can
            // keep the updater alive.
            Process.GetCurrentProcess().Kill();
        }
    }

}
