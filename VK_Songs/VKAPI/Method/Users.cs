/*
 * Fetches one user's first name, last name and photo_50 address through an HTTP GET to users.get,
 * parses the XML reply with Parsers.UserResponceParser, and yields null on any failure.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using VK_Songs.VKAPI.Model;
using VK_Songs.Properties;


namespace VK_Songs.VKAPI.Method
{
    public static class Users
    {
        /// <summary>
        /// Получение информаци о пользователе.
        /// Документация API: https://vk.com/dev/users.get
        /// </summary>
        /// <param name="userId">UserID пользователя.</param>
        public static async Task<User> Get(string userId)
        {
            var uri = new Uri(VKData.MethodUrl + "users.get.xml?user_ids="
                                   + userId
                                   + "&fields=photo_50&v=" + VKData.APIVersion
                                   + "&access_token="
                                   + Properties.Settings.Default.AccessToken);

            try
            {
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.GetAsync(uri);
                    // A non-success status throws HttpRequestException, which the catch below
                    // turns into null.
                    response.EnsureSuccessStatusCode();
                    var responseString = await response.Content.ReadAsStringAsync();

                    return Parsers.UserResponceParser(responseString);
                }
            }
            catch
            {
                // Network, status and XML parse errors all end here, so callers must check the
                // result for null.
                return null;
            }
        }
    }
}
