/*
 * Wraps two Last.fm calls. GetCover escapes artist and title and runs Artist.LoadCoverTrack on a
 * thread-pool task. Scrobble builds a signed track.scrobble form post from the stored session key;
 * it returns nothing to await and drops every exception raised inside its try block.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using VK_Songs.Helpers;
using VK_Songs.Properties;

namespace VK_Songs.LastFMAPI.Method
{
    public static class Track
    {
        /// <summary>
        /// Адрес обложки альбома трека
        /// </summary>
        public static Task<string> GetCover(string artist, string title)
        {
            // Both parts are percent-encoded before LoadCoverTrack sees them, so spaces or
            // ampersands in a name cannot break its request.
            return Task.Run(() => new Artist().LoadCoverTrack(Uri.EscapeDataString(artist), Uri.EscapeDataString(title)));
        }

        /// <summary>
        /// Отправить трек в Last.fm (скробблинг)
        /// </summary>
        public static async void Scrobble(string artist, string title)
        {
            // Unix time in whole seconds; the cast truncates, so 1500000000.7 seconds becomes
            // "1500000000".
            string timestamp = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();

            // The signature concatenates each parameter name with its value in alphabetical order
            // of names, then appends the secret. The values must be exactly the strings posted
            // below, so the raw, unescaped artist and title are used.
            string methodSig = MD5HashHelper.Hash(
                "api_key" + LastFMData.APIKEY +
                "artist" + artist +
                "methodtrack.scrobble" +
                "sk" + Settings.Default.LastFmSessionKey +
                "timestamp" + timestamp +
                "track" + title +
                LastFMData.Secret);

            try
            {
                var values = new Dictionary<string, string>
                {
                    { "method", "track.scrobble" },
                    { "artist", artist },
                    { "track", title },
                    { "timestamp", timestamp },
                    { "api_key", LastFMData.APIKEY },
                    { "sk", Settings.Default.LastFmSessionKey },
                    { "api_sig", methodSig }
                };

                HttpClient client = new HttpClient();
                // FormUrlEncodedContent does the encoding on the wire, which is why artist and
                // title stay unescaped here, unlike in GetCover.
                await client.PostAsync(LastFMData.MethodUrl + "track.scrobble", new FormUrlEncodedContent(values));
            }
            catch
            {
            }
        }
    }
}
