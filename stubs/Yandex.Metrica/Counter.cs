// Stand-in for Yandex.Metrica's Counter (the real analytics package is not served here): writes what it is given to Trace.
using System;
using System.Diagnostics;

namespace Yandex.Metrica
{
    public static class Counter
    {
        public static void Start(uint appId) => Trace.WriteLine("Metrica: start, app " + appId);

        public static void ReportExit() => Trace.WriteLine("Metrica: exit");

        public static void ReportError(string message, Exception error) => Trace.WriteLine("Metrica: error: " + message + ": " + error);
    }
}
