/*
 * Obtains a Last.fm mobile session. It signs the parameters with an MD5 of their name-value pairs
 * plus the shared secret, posts them as a form to the auth URL from settings, and scans the XML
 * reply. The reply's user name is stored in settings and its session key is returned, or null if
 * anything fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using VK_Songs.Helpers;
using VK_Songs.Properties;

namespace VK_Songs.LastFMAPI.Method
{
    public static class Auth
    {
        public static async Task<string> GetMobileSession(string userName, string password)
        {
            string SessionKey = null;

            // The parameter pairs are joined in alphabetical order of name (api_key, method,
            // password, username), followed by the secret; any change to that order changes the
            // hash.
            string methodSig = MD5HashHelper.Hash(
                "api_key" + LastFMData.APIKEY +
                "methodauth.getMobileSession" +
                "password" + password +
                "username" + userName + 
                LastFMData.Secret);

            try
            {
                var values = new Dictionary<string, string>
                {
                    { "method", "auth.getMobileSession" },
                    { "username", userName },
                    { "password", password },
                    { "api_key", LastFMData.APIKEY },
                    { "api_sig", methodSig }
                };

                var content = new FormUrlEncodedContent(values);
                HttpClient client = new HttpClient();

                var response = await client.PostAsync(Settings.Default.LastFmAuthUrl, content);
                response.EnsureSuccessStatusCode();
                string strResponse = await response.Content.ReadAsStringAsync();

                XDocument document = XDocument.Parse(strResponse);
                // Only the children of the root's child elements are read, for example name and
                // key inside a session element. If no key element appears, the method returns
                // null.
                foreach (XElement el in document.Root.Elements())
                {
                    foreach (XElement sl in el.Elements())
                    {
                        switch (sl.Name.ToString())
                        {
                            case "name":
                                // Settings.Default is changed without Save, so the name lasts only
                                // for this run unless other code saves the settings.
                                Settings.Default.LastFmUserName = sl.Value;
                                break;
                            case "key":
                                SessionKey = sl.Value;
                                break;
                            default:
                                // Here continue moves to the next sibling element, which is the
                                // same effect as break.
                                continue;
                        }
                    }
                }

                return SessionKey;
            }
            catch
            {
                return null;
            }
        }
    }
}
