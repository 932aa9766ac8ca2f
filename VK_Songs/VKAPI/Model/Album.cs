/*
 * Holds one audio album's id, owner and title as parsed strings.
 */
namespace VK_Songs.VKAPI.Model
{
    public class Album
    {
        public string Id { get; set; }
        public string OwnerId { get; set; }
        public string Title { get; set; }
    }
}
