/*
 * Wraps a remote audio API in static async calls. Each call builds a method URL from
 * VKData.MethodUrl, the method name, its parameters, VKData.APIVersion and the access token read
 * from Settings.Default, then sends it with a new HttpClient. The list calls ask for XML and pass
 * the body to Parsers, which turns it into Audio or Album models. GetLyrics reads its XML
 * directly. The add, delete and edit calls return a bool by searching the body for "response", and
 * any exception becomes false.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using VK_Songs.VKAPI.Model;
using VK_Songs.Properties;

namespace VK_Songs.VKAPI.Method
{
    public static class Audio
    {
        /// <summary>
        /// A null albumId adds no album filter, while albumId "5" appends "&amp;album_id=5".
        /// Non-2xx status makes EnsureSuccessStatusCode throw HttpRequestException, which reaches
        /// the caller because nothing here catches it.
        /// </summary>
        public static async Task<List<VK_Songs.VKAPI.Model.Audio>> Get(string userId, string albumId = null)
        {
            var albumIdParm = string.Empty;
            string result = string.Empty;

            if (albumId != null)
                albumIdParm = "&album_id=" + albumId;

            Uri uri = new Uri(VKData.MethodUrl + "audio.get.xml?owner_id=" + userId + albumIdParm + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();

            return Parsers.MusicResponceParser(result);
        }

        public static async Task<List<VK_Songs.VKAPI.Model.Audio>> Search(string query)
        {
            string result = string.Empty;
            // A null query is replaced by an empty string before escaping, because
            // Uri.EscapeDataString throws on null. The sort and count values are fixed, so at most
            // 300 results are requested.
            Uri uri = new Uri(VKData.MethodUrl + "audio.search.xml?q=" + Uri.EscapeDataString(query ?? string.Empty) + "&sort=2&count=300" + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();

            return Parsers.MusicResponceParser(result);
        }

        public static async Task<List<VK_Songs.VKAPI.Model.Album>> GetAlbums(string ownerId)
        {
            string result = string.Empty;

            // The album count is fixed at 100, and the body goes to AlbumsResponceParser rather
            // than the audio parser.
            Uri uri = new Uri(VKData.MethodUrl + "audio.getAlbums.xml?owner_id=" + ownerId + "&count=100" + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();

            return Parsers.AlbumsResponceParser(result);
        }

        public static async Task<List<VK_Songs.VKAPI.Model.Audio>> GetRecommendations(string userId)
        {
            string result = string.Empty;
            // This call passes the id as user_id, unlike the owner_id used by Get, and asks for up
            // to 1000 tracks.
            Uri uri = new Uri(VKData.MethodUrl + "audio.getRecommendations.xml?user_id=" + userId + "&count=1000" + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();
            return Parsers.MusicResponceParser(result);

        }

        public static async Task<List<VK_Songs.VKAPI.Model.Audio>> GetPopular(string genreId = null)
        {
            string genreIdParm = string.Empty;

            // The genre filter is optional in the same way as the album filter in Get. The result
            // is parsed by PopularResponceParse, not MusicResponceParser.
            if (genreId != null)
                genreIdParm = "&genre_id=" + genreId;

            string result = string.Empty;
            Uri uri = new Uri(VKData.MethodUrl + "audio.getPopular.xml?only_eng=0" + genreIdParm + "&count=1000" + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();
            return Parsers.PopularResponceParse(result);
        }


        /// <summary>
        /// Because the method is async void, callers cannot await it or see when it finishes. Its
        /// response status is never checked, and the empty catch discards every exception,
        /// including one from building the Uri.
        /// </summary>
        public async static void SetBroadcast(string audioId, string ownerId)
        {
            try
            {
                // The API expects owner and audio ids joined by an underscore, so owner "10" and
                // audio "20" become "10_20".
                string audio = ownerId + "_" + audioId;
                Uri uri = new Uri(VKData.MethodUrl + "audio.setBroadcast?audio=" + audio + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
                var http = new HttpClient();
                var response = await http.GetAsync(uri);
               
            }
            catch
            {

            }
        }

        public static async Task<string> GetLyrics(string lyricsId)
        {
            string lyric = "";
            string result = string.Empty;

            Uri uri = new Uri(VKData.MethodUrl + "audio.getLyrics.xml?lyrics_id=" + lyricsId + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
            var http = new HttpClient();
            var response = await http.GetAsync(uri);
            response.EnsureSuccessStatusCode();
            result = await response.Content.ReadAsStringAsync();
            // XDocument.Parse throws on a body that is not well-formed XML, and that exception is
            // not caught.
            XDocument doc = XDocument.Parse(result);

            // Only elements exactly two levels below the root are checked. Each one named "text"
            // overwrites lyric, so the last match wins. If none is found, the initial empty string
            // is returned.
            foreach (XElement element1 in doc.Root.Elements())
            {
                foreach (XElement element2 in element1.Elements())
                {
                    if (element2.Name == "text")
                    {
                        lyric = element2.Value;
                    }
                }
            }

            return lyric;
        }


        public static async Task<bool> AudioAdd(string audioId, string ownerId)
        {
            try
            {
                // The ids are concatenated without escaping. A non-2xx status throws inside the
                // try and ends as false.
                Uri uri = new Uri(VKData.MethodUrl + "audio.add?" + "audio_id=" + audioId + "&owner_id=" + ownerId + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
                var http = new HttpClient();
                var response = await http.GetAsync(uri);
                response.EnsureSuccessStatusCode();
                string result = await response.Content.ReadAsStringAsync();

                // A match at index 0 counts as failure, just like a missing match (-1); only a
                // later position returns true.
                if (result.IndexOf("response") > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> AudioDelete(string audioId, string ownerId)
        {
            try
            {
                // Follows the same request and result pattern as AudioAdd, using the delete method
                // name.
                Uri uri = new Uri(VKData.MethodUrl + "audio.delete?" + "audio_id=" + audioId + "&owner_id=" + ownerId + "&v=" + VKData.APIVersion + "&access_token=" + Settings.Default.AccessToken);
                var http = new HttpClient();
                var response = await http.GetAsync(uri);
                response.EnsureSuccessStatusCode();
                string result = await response.Content.ReadAsStringAsync();

                if (result.IndexOf("response") > 0)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> AudioEdit(string ownerId, string audioId, string artist, string title, string text, string genreId, string noSearch)
        {
            try
            {
                // All keys are distinct, so Dictionary.Add will not throw for a duplicate. The
                // values, including the token, are form-encoded into the POST body instead of the
                // URL.
                Dictionary<string, string> input = new Dictionary<string, string>();
                input.Add("owner_id", ownerId);
                input.Add("audio_id", audioId);
                input.Add("artist", artist);
                input.Add("title", title);
                input.Add("text", text);
                input.Add("genre_id", genreId);
                input.Add("no_search", noSearch);
                input.Add("v", VKData.APIVersion);
                input.Add("access_token", Settings.Default.AccessToken);
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(input);
                var http = new HttpClient();
                var response = await http.PostAsync(new Uri(VKData.MethodUrl + "audio.edit"), formContent);
                response.EnsureSuccessStatusCode();
                var result = await response.Content.ReadAsStringAsync();

                // Success uses the same "response" position test as AudioAdd and AudioDelete.
                if (result.IndexOf("response") > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                // Any failure returns false, whether from encoding, the request, a non-2xx status
                // or reading the body.
                return false;
            }
        }
    }
}
