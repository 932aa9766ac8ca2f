/*
 * Holds the id, owner id and title of one audio album as strings; the album response parser fills
 * these values.
 */
using GalaSoft.MvvmLight;

namespace VK_Songs.VKAPI
{
    public class AlbumList
    {
        public string Id
        {
            get;
            set;
        }
        public string OwnerId
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
    }
}
