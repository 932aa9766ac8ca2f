// Stand-in for the servers VK Songs and its Updater talk to (VK API, Last.fm, update site, Xbox Music
// catalog), which can't be reached here: the command-line entry point.
// Usage: StandInServer.exe <data.xml> [prefix, default http://127.0.0.1:8080/]
using System;
using System.Threading;

namespace StandInServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: StandInServer.exe <data.xml> [prefix, default http://127.0.0.1:8080/]");
                return 2;
            }
            using (var server = new Server(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8080/") { Log = Console.Out })
            {
                Console.WriteLine("Stand-in server listening on " + server.BaseUrl + " (VK API: " + server.BaseUrl + "method/, Last.fm: "
                    + server.BaseUrl + "lastfm/?method=, updates: " + server.BaseUrl + "updates/, Xbox Music: " + server.BaseUrl + "xbox/)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
