/*
 * Runs the program's Last.fm calls against a local server built from the LastFm data:
 * mobile-session login, cover lookup and scrobbling. Each test starts that server with
 * StandIn.Start, which points the Last.fm URLs in Settings at it. The server is disposed when the
 * using block ends.
 */
using System.Linq;
using System.Threading.Tasks;
using VK_Songs.LastFMAPI.Method;
using VK_Songs.Properties;
using Xunit;

namespace VKSongs.Tests
{
    public class LastFmTests
    {
        /// <summary>
        /// One user with a password and session key, and one track with a small cover image. All
        /// three tests read from this data.
        /// </summary>
        const string LastFm = "<lastfm api_key='YOUR_LASTFM_API_KEY' secret='YOUR_LASTFM_SHARED_SECRET'>" +
            "<user name='ivan_fm' password='secret' session_key='session-ivan' />" +
            "<track artist='Queen' name='Bohemian Rhapsody' image_small='http://img.example/opera_s.png' />" +
            "</lastfm>";

        [Fact]
        public async Task MobileSessionWithRightAndWrongPassword()
        {
            using (StandIn.Start(LastFm))
            {
                // A rejected password comes back as null, not as an exception.
                Assert.Null(await Auth.GetMobileSession("ivan_fm", "wrong"));

                Assert.Equal("session-ivan", await Auth.GetMobileSession("ivan_fm", "secret"));
                // A successful login also stores the user name in Settings.Default.
                Assert.Equal("ivan_fm", Settings.Default.LastFmUserName);
            }
        }

        [Fact]
        public async Task CoverOfATrack()
        {
            using (StandIn.Start(LastFm))
            {
                Assert.Equal("http://img.example/opera_s.png", await Track.GetCover("Queen", "Bohemian Rhapsody"));
            }
        }

        [Fact]
        public void ScrobbleReachesLastFm()
        {
            using (var server = StandIn.Start(LastFm))
            {
                // This matches the user's session_key in the data, so the server can record the
                // scrobble under that user name.
                Settings.Default.LastFmSessionKey = "session-ivan";

                Track.Scrobble("Queen", "Bohemian Rhapsody");

                // Scrobble returns nothing to await, so the test polls for up to ten seconds until
                // the server has recorded the scrobble.
                StandIn.WaitUntil(() => server.Data.Scrobbles.Count > 0);
                // The server's own threads write to Data, so reads take the same lock.
                lock (server.Data)
                {
                    var scrobble = server.Data.Scrobbles.Single();
                    Assert.Equal(new[] { "ivan_fm", "Queen", "Bohemian Rhapsody" }, new[] { scrobble.User, scrobble.Artist, scrobble.Track });
                }
            }
        }
    }
}
