/*
 * Keeps the signed-in session (token and user id) in static properties and supplies request
 * settings, with the method URL read from application settings. Also holds a fixed table mapping
 * numeric genre ids, stored as strings, to display names, with lookups in both directions.
 */
using System.Collections.Generic;

namespace VK_Songs.VKAPI
{
    public static class VKData
    {
        public static string AccessToken { get; set; }
        public static string UserId { get; set; }

        internal static string MethodUrl => Properties.Settings.Default.VKMethodUrl;

        internal static string APIVersion => "5.27";

        /// <summary>
        /// Builds a new dictionary on every call, so callers may modify the result freely; id 20
        /// has no entry.
        /// </summary>
        public static Dictionary<string, string> GetGenres()
        {
            Dictionary<string, string> genres = new Dictionary<string, string>();
            genres.Add("1", "Rock");
            genres.Add("2", "Pop");
            genres.Add("3", "Rap & Hip-Hop");
            genres.Add("4", "Easy Listening");
            genres.Add("5", "Dance & House");
            genres.Add("6", "Instrumental");
            genres.Add("7", "Metal");
            genres.Add("8", "Dubstep");
            genres.Add("9", "Jazz & Blues");
            genres.Add("10", "Drum & Bass");
            genres.Add("11", "Trance");
            genres.Add("12", "Chanson");
            genres.Add("13", "Ethnic");
            genres.Add("14", "Acoustic & Vocal");
            genres.Add("15", "Reggae");
            genres.Add("16", "Classical");
            genres.Add("17", "Indie Pop");
            genres.Add("18", "Other");
            genres.Add("19", "Speech");
            genres.Add("21", "Alternative");
            genres.Add("22", "Electropop & Disco");
            return genres;
        }

        /// <summary>
        /// Scans linearly by display name with an exact, case-sensitive match, so "Rock" gives "1".
        /// Returns null when no genre has that name.
        /// </summary>
        public static string GetGenreKey(string name)
        {
            Dictionary<string, string> genres = GetGenres();
            foreach (KeyValuePair<string, string> pair in genres)
            {
                if (pair.Value == name)
                {
                    return pair.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans pairs for an equal key, so an unknown or null key returns null instead of throwing
        /// as an indexed lookup would.
        /// </summary>
        public static string GetGenreName(string Key)
        {
            Dictionary<string, string> genres = GetGenres();
            foreach (KeyValuePair<string, string> pair in genres)
            {
                if (pair.Key == Key)
                {
                    return pair.Value;
                }
            }
            return null;
        }

    }
}
