// Stand-in for Yandex.Metrica's YandexMetrica (the real analytics package is not served here): writes what it is given to Trace.
using System;
using System.Diagnostics;

namespace Yandex.Metrica
{
    public static class YandexMetrica
    {
        public static void Start(uint appId) => Trace.WriteLine("Metrica: start, app " + appId);

        public static void ReportExit() => Trace.WriteLine("Metrica: exit");

        public static void ReportEvent(string message) => Trace.WriteLine("Metrica: event: " + message);

        public static void ReportError(string message, Exception error) => Trace.WriteLine("Metrica: error: " + message + ": " + error);
    }
}
