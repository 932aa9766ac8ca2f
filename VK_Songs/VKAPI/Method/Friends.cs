/*
 * Downloads the friend list of the saved user ID as XML, sorted by name and including the 100- and
 * 200-pixel photo fields, and lets the shared parser turn it into friend models.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
namespace VK_Songs.VKAPI.Method {
    public static class Friends {
        /// <summary>
        /// Information about user's friend list
        /// </summary>
        public static async Task<List<Model.Friend>> Get() {
            Uri friendsUrl = new Uri(VKData.MethodUrl + "friends.get.xml?user_id=" + Properties.Settings.Default.UserID + "&order=name&fields=photo_100,photo_200&v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(friendsUrl);
            // Non-success statuses throw here and reach the caller uncaught.
            response.EnsureSuccessStatusCode();
            string friendsXml = await response.Content.ReadAsStringAsync();
            return Parsers.FriendsResponceParser(friendsXml);
        }
    }
}
