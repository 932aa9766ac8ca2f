/*
 * Holds one friend entry from the XML reply; all fields are raw strings, null when absent.
 */
namespace VK_Songs.VKAPI.Model
{
    public class Friend
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Photo { get; set; }
        public string UserId { get; set; }
        public string Deactivated { get; set; }
    }
}
