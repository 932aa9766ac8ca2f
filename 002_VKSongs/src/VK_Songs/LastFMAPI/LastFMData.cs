namespace VK_Songs.LastFMAPI
{
    public class LastFMData
    {
        public static string APIKEY
        {
            get
            {
                return "YOUR_LASTFM_API_KEY";
            }
        }

        public static string Secret
        {
            get
            {
                return "YOUR_LASTFM_SHARED_SECRET";
            }
        }

        public static string MethodUrl
        {
            get
            {
                return "http://ws.audioscrobbler.com/2.0/?method=";
            }
        }

    }
}
