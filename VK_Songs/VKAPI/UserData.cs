/*
 * Keeps the token and current user details in static properties shared by every API class; Load
 * must run before any request.
 */
namespace VK_Songs.VKAPI {
    using System.IO.IsolatedStorage;

    static class UserData {
        public static string AccessToken { get; private set; }
        /// <summary>
        /// Public setter: Audio's ResponceParse overwrites this value.
        /// </summary>
        public static string UserId { get; set; }
        public static string UserName { get; set; }
        public static string UserPhotoUrl { get; set; }
        public static void Load() {
            // Заргужаем ключ из памяти приложения.
            AccessToken = Properties.Settings.Default.AccessToken;
            UserId = Properties.Settings.Default.UserID;
            }
    }
}
