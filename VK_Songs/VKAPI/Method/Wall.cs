using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using VK_Songs.VKAPI.Model;
using VK_Songs.Properties;
using System.Net.Http.Headers;

namespace VK_Songs.VKAPI.Method
{
    /// <summary>
    /// Работа со стеной пользователя/группы.
    /// Документация API: https://vk.com/dev/aig
    /// </summary>
    public static class Wall
    {
        /// <summary>
        /// Получение аудиозаписей со стены пользователя или группы.
        /// Документация API: https://vk.com/dev/wall.get
        /// </summary>
        /// <param name="userId">ID пользователя или группы.</param>

        public static async Task<List<Model.Audio>> GetAudio(string userId)
        {
            // userId and the token go into the URL as given. count and filter are fixed, and no
            // further request is made for more posts.
            var uri = new Uri(VKData.MethodUrl + "wall.get.xml?owner_id="
                                   + userId
                                   + "&count=100&filter=all&v="
                                   + VKData.APIVersion
                                   + "&access_token="
                                   + Properties.Settings.Default.AccessToken);

            // The client is disposed once the body has been read.
            using (var httpClient = new HttpClient())
            {
                var response = await httpClient.GetAsync(uri);
                response.EnsureSuccessStatusCode();
                var responseString = await response.Content.ReadAsStringAsync();

                // Tracks come from each post's own attachments and from the attachments of the
                // posts it reposts.
                return Parsers.WallOrNewsMusicResponceParser(responseString);
            }
        }

        /// <summary>
        /// Публикация новой записи на стене пользователя или группы.
        /// Документация API: https://vk.com/dev/wall.post
        /// </summary>
        /// <param name="userId">Идентификатор пользователя или сообщества, на стене которого должна быть опубликована запись.</param>
        /// <param name="message">Текст сообщения (обязательный параметр, если не задан параметр attachments).</param>
        /// <param name="attachments">Объекты, приложенные к записи на стене. Параметр указывается в формате: <type><owner_id>_<media_id>,..., <type>. 
        ///                           type - тип медиаобъекта, может принимать одно из следующих значений: photo, album, video, audio, note, market, poll. 
        ///                           owner_id — ID владельца медиаобъекта.
        ///                           media_id — ID медиаобъекта.</param>
        public static async Task<bool> Post(string userId, string message, string attachments = null)
        {
            // Every exception, including a non-success status, is turned into false.
            try
            {
                var parameters = new Dictionary<string, string>();
                // message is always added, even when null. attachments is added only when
                // supplied.
                parameters.Add("owner_id", userId);
                parameters.Add("message", message);
                if (attachments != null)
                    parameters.Add("attachments", attachments);
                parameters.Add("v", VKData.APIVersion);
                parameters.Add("access_token", Properties.Settings.Default.AccessToken);

                // Form encoding keeps the message text and the attachment list out of the URL.
                var postData = new FormUrlEncodedContent(parameters);

                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.PostAsync(new Uri(VKData.MethodUrl + "wall.post"), postData);
                    response.EnsureSuccessStatusCode();

                    var responseString = await response.Content.ReadAsStringAsync();

                    // A post counts as published when "post_id" appears after the first character
                    // of the body.
                    if (responseString.IndexOf("post_id") > 0)
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
