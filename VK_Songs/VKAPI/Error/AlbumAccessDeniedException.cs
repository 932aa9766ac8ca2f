/*
 * Marker exception with no data of its own; its type alone distinguishes it.
 */
using System;

namespace VK_Songs.VKAPI.Error
{
    class AlbumAccessDeniedException : Exception
    {
        public AlbumAccessDeniedException() : base() { }
    }
}
