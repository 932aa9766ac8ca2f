using System.Linq;
using System.Threading.Tasks;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Error;
using Xunit;
using Audio = VK_Songs.VKAPI.Method.Audio;

namespace VKSongs.Tests
{
    public class AudioTests
    {
        [Fact]
        public async Task GetLoadsMyMusicWithFormattedDurations()
        {
            using (StandIn.Start(StandIn.Me +
                "<audio id='1' owner_id='1' artist='A' title='Short' duration='45' />" +
                "<audio id='2' owner_id='1' artist='B' title='Song' duration='245' />" +
                "<audio id='3' owner_id='1' artist='C' title='Long' duration='3700' />" +
                "<audio id='4' owner_id='2' artist='D' title='Other' duration='60' />"))
            {
                // The data holds four audios, but only ids 1 to 3 have owner 1; audio 4 belongs to
                // owner 2 and must not come back.
                var list = await Audio.Get("1");

                // Both assertions sort by artist first, so they don't depend on the order in which
                // the list arrives.
                Assert.Equal(new[] { "A", "B", "C" }, list.Select(a => a.Artist).OrderBy(a => a));
                // Durations in seconds become text: 45 stays "45" with no minutes, 245 = 4*60+5
                // gives "4:05" with the seconds padded, and 3700 = 3600+60+40 gives "1:01:40" once
                // an hour is reached.
                Assert.Equal(new[] { "45", "4:05", "1:01:40" }, list.OrderBy(a => a.Artist).Select(a => a.Duration));
            }
        }

        [Fact]
        public async Task AlbumsListThenAlbumMusic()
        {
            using (StandIn.Start(StandIn.Me + "<album id='7' owner_id='1' title='Favourites' />" +
                "<audio id='1' owner_id='1' artist='A' title='In album' duration='60' album_id='7' />" +
                "<audio id='2' owner_id='1' artist='B' title='Not in album' duration='60' />"))
            {
                // Single asserts that exactly one album came back; its Id then filters the next
                // call.
                var album = (await Audio.GetAlbums("1")).Single();
                Assert.Equal("Favourites", album.Title);

                var list = await Audio.Get("1", album.Id);
                // Audio 2 has no album_id, so only the audio in album 7 should come back.
                Assert.Equal("In album", list.Single().Title);
            }
        }

        [Fact]
        public async Task SearchSendsTheWholeQuery()
        {
            using (StandIn.Start(StandIn.Me +
                "<audio id='1' owner_id='2' artist='Simon &amp; Garfunkel' title='The Boxer' duration='60' />" +
                "<audio id='2' owner_id='2' artist='Paul Simon' title='Graceland' duration='60' />"))
            {
                // Server.ParseForm splits parameters at every '&', so the ampersand must reach the
                // server percent-encoded; the second audio shares the word Simon, and only The
                // Boxer is expected.
                var list = await Audio.Search("Simon & Garfunkel");

                Assert.Equal("The Boxer", list.Single().Title);
            }
        }

        [Fact]
        public void OlderAudioClassSendsTheWholeSearchAndEditTexts()
        {
            using (StandIn.Start(StandIn.Me +
                "<audio id='1' owner_id='2' artist='Simon &amp; Garfunkel' title='The Boxer' duration='60' />" +
                "<audio id='2' owner_id='2' artist='Paul Simon' title='Graceland' duration='60' />" +
                "<audio id='3' owner_id='1' artist='Old' title='Name' duration='60' />"))
            {
                UserData.Load();
                var audio = new VK_Songs.VKAPI.Audio();
                Assert.Equal("The Boxer", audio.AudioSearch("Simon & Garfunkel").Single().Title);

                // The edit texts carry '&', '%' and '+'; ParseForm turns an unencoded '+' into a
                // space, and '%' starts an escape, so "Rock & Roll" and "100% + more" read back
                // unchanged only if the client encodes them fully.
                Assert.True(audio.AudioEdit("1", "3", "Rock & Roll", "100% + more", "Words", "2", "0"));
                var edited = audio.AudioGet("1").Single();
                Assert.Equal(new[] { "Rock & Roll", "100% + more" }, new[] { edited.Artist, edited.Title });
            }
        }

        [Fact]
        public async Task PopularByGenreName()
        {
            using (StandIn.Start(StandIn.Me +
                "<audio id='1' owner_id='2' artist='Rock band' title='R' duration='60' genre_id='1' popular='1' />" +
                "<audio id='2' owner_id='2' artist='Pop star' title='P' duration='60' genre_id='2' popular='2' />"))
            {
                // Rock band has genre_id 1 and Pop star has genre_id 2; only one artist is
                // expected, so the key GetGenreKey returns for "Rock" has to select genre 1.
                var list = await Audio.GetPopular(VKData.GetGenreKey("Rock"));

                Assert.Equal("Rock band", list.Single().Artist);
            }
        }

        [Fact]
        public async Task RecommendationsForTheUser()
        {
            using (StandIn.Start(StandIn.Me + "<user id='3' token='t3' />" +
                "<audio id='1' owner_id='2' artist='For me' title='R' duration='60' recommended_for='1' />" +
                "<audio id='2' owner_id='2' artist='For 3' title='R' duration='60' recommended_for='3' />"))
            {
                Settings.AccessToken = "t3";
                // The token now belongs to user 3, yet the audio expected is the one recommended
                // for user 1, the id passed in.
                var list = await Audio.GetRecommendations("1");

                Assert.Equal("For me", list.Single().Artist);
            }
        }

        [Fact]
        public async Task LyricsOfAnAudio()
        {
            using (StandIn.Start(StandIn.Me + "<lyrics id='5'>Is this the real life?</lyrics>"))
            {
                Assert.Equal("Is this the real life?", await Audio.GetLyrics("5"));
            }
        }

        [Fact]
        public async Task AddedAudioAppearsInMyMusic()
        {
            using (StandIn.Start(StandIn.Me + "<audio id='9' owner_id='2' artist='Friend' title='Shared' duration='60' />"))
            {
                // Audio 9 belongs to owner 2; once added, it is expected as the only audio in user
                // 1's music.
                Assert.True(await Audio.AudioAdd("9", "2"));

                Assert.Equal("Shared", (await Audio.Get("1")).Single().Title);
            }
        }

        [Fact]
        public async Task DeletedAudioLeavesMyMusic()
        {
            using (StandIn.Start(StandIn.Me +
                "<audio id='1' owner_id='1' artist='A' title='Keep' duration='60' />" +
                "<audio id='2' owner_id='1' artist='B' title='Delete' duration='60' />"))
            {
                // The arguments are the audio id, then the owner id, as the remaining "Keep" audio
                // shows.
                Assert.True(await Audio.AudioDelete("2", "1"));

                Assert.Equal("Keep", (await Audio.Get("1")).Single().Title);
            }
        }

        [Fact]
        public async Task EditedAudioIsSeenInMyMusic()
        {
            using (StandIn.Start(StandIn.Me + "<audio id='1' owner_id='1' artist='Old' title='Name' duration='60' genre_id='1' />"))
            {
                // The arguments are audio id, owner id, artist, title, lyrics text, genre and a
                // final "0"; the test then reads back artist, title and genre and fetches the
                // lyrics through the LyricsId the edited audio now carries.
                Assert.True(await Audio.AudioEdit("1", "1", "New artist", "New title", "Words", "2", "0"));

                var audio = (await Audio.Get("1")).Single();
                Assert.Equal(new[] { "New artist", "New title", "2" }, new[] { audio.Artist, audio.Title, audio.GenreId });
                Assert.Equal("Words", await Audio.GetLyrics(audio.LyricsId));
            }
        }

        [Fact]
        public void SetBroadcastPutsTheAudioInTheStatus()
        {
            using (var server = StandIn.Start(StandIn.Me + "<audio id='4' owner_id='-5' artist='A' title='Group track' duration='60' />"))
            {
                // SetBroadcast is not awaited, so the server may not have the broadcast yet; the
                // test polls Data, then locks it because Server.Handle changes Data under that
                // same lock on a pool thread.
                Audio.SetBroadcast("4", "-5");

                StandIn.WaitUntil(() => server.Data.Broadcasts.Count > 0);
                lock (server.Data)
                    Assert.Equal("-5_4", server.Data.Broadcasts.Single().Audio);
            }
        }

        [Fact]
        public async Task VKErrorsRaiseTheirExceptions()
        {
            using (StandIn.Start(StandIn.Me + "<user id='2' audio_error='201' />"))
            {
                // User 2 is set to fail audio reads with VK error 201, which should surface as
                // AudioAccessDeniedException.
                await Assert.ThrowsAsync<AudioAccessDeniedException>(() => Audio.Get("2"));

                // A token held by no user in the data should give AuthorizationFailException, even
                // for user 1's music.
                Settings.AccessToken = "wrong";
                await Assert.ThrowsAsync<AuthorizationFailException>(() => Audio.Get("1"));
            }
        }

        static VK_Songs.Properties.Settings Settings => VK_Songs.Properties.Settings.Default;
    }
}
