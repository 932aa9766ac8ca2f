/*
 * Holds a user's names and photo_50 address as parsed strings.
 */
namespace VK_Songs.VKAPI.Model
{
    public class User
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Photo_50 { get; set; }
    }
}
