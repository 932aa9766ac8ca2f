/*
 * Holds one group's id, name and photo address as strings.
 */
namespace VK_Songs.VKAPI.Model
{
    public class Group
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
    }
}
