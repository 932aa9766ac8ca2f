/*
 * Reports a visit through the VK stats method, discarding the response body.
 */
using System;
using System.Net.Http;
namespace VK_Songs.VKAPI.Method {
    public static class Stats {
        public static async void TrackVisitor() {
            // As async void it cannot be awaited, so all errors, failed statuses included, are
            // caught and dropped.
            try {
                Uri trackVisitorUri = new Uri(VKData.MethodUrl + "stats.trackVisitor?v=" + VKData.APIVersion + "&access_token=" + Properties.Settings.Default.AccessToken);
                HttpClient client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync(trackVisitorUri);
                response.EnsureSuccessStatusCode();
            } catch (Exception) {

            }
        }
    }
}
