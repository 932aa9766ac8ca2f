/*
 * Marker exception with no data; its type alone distinguishes it from others.
 */
using System;

namespace VK_Songs.VKAPI.Error
{
    class VKException : Exception
    {
        public VKException() : base() { }
    }
}
