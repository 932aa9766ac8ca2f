// Stand-in for the Xbox Music client (the service is gone): asks the artist catalog of the stand-in server named by XBOX_MUSIC_URL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xbox.Music
{
    public class MusicClient
    {
        private static readonly HttpClient Http = new HttpClient();

        // The credentials are not needed by the stand-in server.
        public MusicClient(string clientId, string clientSecret) { }

        // Only artists are looked up; getAlbums and getTracks are ignored.
        public async Task<ContentResponse> Find(string query, int maxItems, bool getArtists, bool getAlbums, bool getTracks)
        {
            var baseUrl = Environment.GetEnvironmentVariable("XBOX_MUSIC_URL");
            if (string.IsNullOrEmpty(baseUrl)) throw new InvalidOperationException("XBOX_MUSIC_URL is not set.");
            if (!baseUrl.EndsWith("/")) baseUrl += "/";
            var xml = await Http.GetStringAsync(baseUrl + "search?q=" + Uri.EscapeDataString(query) + "&maxItems=" + maxItems).ConfigureAwait(false);
            var items = XDocument.Parse(xml).Root.Elements("artist").Take(maxItems)
                .Select(a => new Artist { ImageUrl = (string)a.Element("image_url") })
                .ToList();
            return new ContentResponse { Artists = new ArtistResults { Items = items } };
        }
    }

    public class ContentResponse
    {
        public ArtistResults Artists { get; set; }
    }

    public class ArtistResults
    {
        public List<Artist> Items { get; set; } = new List<Artist>();
    }

    public class Artist
    {
        public string ImageUrl { get; set; }
    }
}
