/*
 * Fetches track details from the Last.fm web service as XML and extracts the URL of the track's
 * small image for use as a cover. LoadCoverTrack builds the request URL, loads the document and
 * passes it to the parser. Any exception along the way returns null, and so does a response with
 * no small image.
 */
using System;
using System.Xml.Linq;

namespace VK_Songs.LastFMAPI
{
    class Artist
    {
        public string LoadCoverTrack(string artist, string track)
        {
            try
            {
                // Artist and track go into the query string as given; autocorrect=1 asks the
                // service to correct misspelled names.
                string request = LastFMData.MethodUrl
                            + "track.getInfo&artist=" + artist + "&track=" + track + "&autocorrect=1"
                            + "&api_key=" + LastFMData.APIKEY;

                XDocument doc = XDocument.Load(request);
                return CoverTrackResponceParse(doc);
            }
            catch (Exception)
            {
                return null;
            }

         }
        // Разбирает ответ
        private string CoverTrackResponceParse(XDocument doc)
        {
            // Searches exactly three levels below the root and returns the first image element
            // whose size attribute is small.
            foreach (XElement product in doc.Root.Elements())
            {
                foreach (XElement property in product.Elements())
                {
                    foreach (XElement str in property.Elements())
                    {
                       if (str.Name.ToString() == "image" && str.Attribute("size").Value == "small")
                           return str.Value;
                    }
                }
            }
            return null;
        }
    }
}
