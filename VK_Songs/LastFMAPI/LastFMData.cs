/*
 * Supplies the Last.fm API key and shared secret, which Auth uses to sign requests. It also reads
 * the method URL from application settings.
 */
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
                return Properties.Settings.Default.LastFmMethodUrl;
            }
        }

    }
}
