/*
 * Requests up to 100 of the user's bookmarked posts from the VK API as XML, authorised by the
 * saved access token, and passes the body to a parser that builds the audio list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
namespace VK_Songs.VKAPI.Method {
    public static class Fave {
        /// <summary>
        /// Audio from user's bookmarked posts
        /// </summary>
        public static async Task<List<Model.Audio>> GetAudio() {
            Uri getAudioUrl = new Uri(VKData.MethodUrl + "fave.getPosts.xml?count=100&extended=0&v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(getAudioUrl);
            // A failed HTTP status throws before parsing.
            response.EnsureSuccessStatusCode();
            string songsXml = await response.Content.ReadAsStringAsync();
            return Parsers.FaveResponceParser(songsXml);
        }
    }
}
