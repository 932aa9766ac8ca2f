/*
 * Marker exception with no data of its own; its type alone identifies it.
 */
using System;

namespace VK_Songs.VKAPI.Error
{
    class VKAccessDeniedException : Exception
    {
        public VKAccessDeniedException() : base() { }
    }
}
