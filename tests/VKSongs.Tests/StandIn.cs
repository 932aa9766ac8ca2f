using System;
using System.IO;
using System.Threading;
using StandInServer;
using VK_Songs.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VKSongs.Tests
{
    /// <summary>Starts the stand-in server on a data file of the test's own and points VK Songs at it as user 1.</summary>
    static class StandIn
    {
        public const string Me = "<user id='1' first_name='Ivan' last_name='Petrov' photo_50='http://img.example/1.jpg' token='t1' />";

        public static Server Start(string data)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<data>" + data + "</data>");
            var server = new Server(path);
            // These settings are process-wide, which is why the assembly turns off parallel test
            // runs.
            Settings.Default.VKMethodUrl = server.BaseUrl + "method/";
            Settings.Default.LastFmMethodUrl = server.BaseUrl + "lastfm/?method=";
            Settings.Default.LastFmAuthUrl = server.BaseUrl + "lastfm/?method=auth.getmobilesession";
            Settings.Default.AccessToken = "t1";
            Settings.Default.UserID = "1";
            return server;
        }

        /// <summary>Waits up to ten seconds for what a fire-and-forget call of the program does.</summary>
        public static void WaitUntil(Func<bool> done)
        {
            // Polls 200 times at 50 ms, about ten seconds. It returns quietly on timeout, so
            // callers must assert the outcome themselves.
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
        }
    }
}
