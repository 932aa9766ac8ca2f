/*
 * A plain data holder for one group, filled by Groups.ResponceParse.
 */
namespace VK_Songs.VKAPI {
    public class GroupsList {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
    }
}
