/*
 * Wraps three VK group calls that each build a query URL from the saved settings and API version,
 * issue a GET and read the body. Get parses an extended XML list of up to 1000 groups, while Join
 * and IsMember answer yes or no by inspecting the returned text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
namespace VK_Songs.VKAPI.Method {
    public static class Groups {
        /// <summary>
        /// Information about user's groups
        /// </summary>
        public static async Task<List<Model.Group>> Get() {
            Uri groupsUrl = new Uri(VKData.MethodUrl + "groups.get.xml?user_id=" + Properties.Settings.Default.UserID + "&extended=1&count=1000&v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(groupsUrl);
            response.EnsureSuccessStatusCode();
            string groupsXml = await response.Content.ReadAsStringAsync();
            return Parsers.GroupsResponceParser(groupsXml);
        }
        /// <summary>
        /// Join to group by ID
        /// </summary>
        public static async Task<bool> Join(string groupId) {
            // Any exception, including a failed status from EnsureSuccessStatusCode, ends in the
            // catch below and yields false.
            try {
                Uri joinUri = new Uri(VKData.MethodUrl + "groups.join?group_id=" + groupId + "&v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
                HttpClient client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(joinUri);
                response.EnsureSuccessStatusCode();
                string result = await response.Content.ReadAsStringAsync();
                // Success means the word response occurs at index 1 or later; in {"response":1} it
                // sits at index 2.
                if (result.IndexOf("response") > 0) {
                    return true;
                }
                return false;
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Check if user is a member of group by ID
        /// </summary>
        public static async Task<bool> IsMember(string groupId, string userId) {
            Uri isMemberUrl = new Uri(VKData.MethodUrl + "groups.isMember?group_id=" + groupId + "&user_id=" + userId + "&v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(isMemberUrl);
            response.EnsureSuccessStatusCode();
            string result = await response.Content.ReadAsStringAsync();
            // Membership needs the body to equal exactly {"response":1}; any other text, such as a
            // 0 result, gives false, while failed statuses throw.
            if (result == "{\"response\":1}") {
                return true;
            }
            return false;
        }
    }
}
