using System.Linq;
using System.Threading.Tasks;
using VK_Songs.VKAPI.Method;
using Xunit;

namespace VKSongs.Tests
{
    public class SocialTests
    {
        /// <summary>
        /// Friend 3 of user 1, and group 10 with user 1 as its member. Each owns one audio. Group
        /// post 5 carries AC/DC, friend post 1 carries Adele, and friend post 2 reposts post 5
        /// through copy_history.
        /// </summary>
        const string FriendWithPosts = "<user id='3' first_name='Maria' last_name='Ivanova' photo_100='http://img.example/3.jpg' />" +
            "<friend user_id='1' friend_id='3' />" +
            "<group id='10' name='Rock Fans' members='1' />" +
            "<audio id='200' owner_id='3' artist='Adele' title='Hello' duration='295' />" +
            "<audio id='300' owner_id='-10' artist='AC/DC' title='Back In Black' duration='255' />" +
            "<post id='5' owner_id='-10' text='Classic'><attachment audio='-10_300' /></post>" +
            "<post id='1' owner_id='3' text='Listen'><attachment audio='3_200' /></post>" +
            "<post id='2' owner_id='3' text='Repost'><copy_history id='5' owner_id='-10'><attachment audio='-10_300' /></copy_history></post>";

        [Fact]
        public async Task WallMusicIncludesReposts()
        {
            using (StandIn.Start(StandIn.Me + FriendWithPosts))
            {
                var list = await Wall.GetAudio("3");

                // Adele comes from post 1 and AC/DC from the repost in post 2, so attachments
                // inside copy_history count. The result is sorted because its order is not
                // checked.
                Assert.Equal(new[] { "AC/DC", "Adele" }, list.Select(a => a.Artist).OrderBy(a => a));
            }
        }

        [Fact]
        public async Task PostedShareIsOnMyWall()
        {
            using (var server = StandIn.Start(StandIn.Me))
            {
                // The Cyrillic text and the ampersand check that the text reaches the server
                // unchanged through the request encoding.
                Assert.True(await Wall.Post("1", "Слушаю VK Songs & друзей"));

                lock (server.Data)
                    Assert.Equal("Слушаю VK Songs & друзей", server.Data.Posts.Single().Text);
            }
        }

        [Fact]
        public async Task NewsMusicFromFriendsAndGroups()
        {
            using (StandIn.Start(StandIn.Me + FriendWithPosts))
            {
                var list = await News.GetAudio();

                // AC/DC appears twice, once from group post 5 and once from friend 3's repost of
                // it, so the result keeps duplicates. Adele appears once.
                Assert.Equal(new[] { "AC/DC", "AC/DC", "Adele" }, list.Select(a => a.Artist).OrderBy(a => a));
            }
        }

        [Fact]
        public async Task BookmarkedMusic()
        {
            // The fave entry bookmarks post 5 of group 10 for user 1. That post's only attachment
            // is Back In Black.
            using (StandIn.Start(StandIn.Me + FriendWithPosts + "<fave user_id='1' post='-10_5' />"))
            {
                Assert.Equal("Back In Black", (await Fave.GetAudio()).Single().Title);
            }
        }

        [Fact]
        public async Task FriendsList()
        {
            using (StandIn.Start(StandIn.Me + FriendWithPosts))
            {
                var friend = (await Friends.Get()).Single();

                // The friend's Photo field is filled from photo_100 in the data.
                Assert.Equal(new[] { "3", "Maria", "Ivanova", "http://img.example/3.jpg" }, new[] { friend.Id, friend.FirstName, friend.LastName, friend.Photo });
            }
        }

        [Fact]
        public async Task GroupsThenAGroupsMusic()
        {
            using (StandIn.Start(StandIn.Me + FriendWithPosts))
            {
                var group = (await Groups.Get()).Single();
                Assert.Equal("Rock Fans", group.Name);

                // Audio.Get takes an owner id, so the group id is negated to fetch the group's
                // audio.
                Assert.Equal("Back In Black", (await Audio.Get("-" + group.Id)).Single().Title);
            }
        }

        [Fact]
        public async Task JoinedGroupHasMeAsMember()
        {
            // Group 20 has no members attribute, so user 1 starts out as a non-member.
            using (StandIn.Start(StandIn.Me + "<group id='20' name='VK Songs' />"))
            {
                Assert.False(await Groups.IsMember("20", "1"));

                Assert.True(await Groups.Join("20"));
                // Join changes the server's data, so the same IsMember query now returns true.
                Assert.True(await Groups.IsMember("20", "1"));
            }
        }

        [Fact]
        public async Task UserNameAndPhoto()
        {
            using (StandIn.Start(StandIn.Me))
            {
                var user = await Users.Get("1");

                // Users.Get fills Photo_50 from the photo_50 attribute of Me.
                Assert.Equal(new[] { "Ivan", "Petrov", "http://img.example/1.jpg" }, new[] { user.FirstName, user.LastName, user.Photo_50 });
            }
        }
    }
}
