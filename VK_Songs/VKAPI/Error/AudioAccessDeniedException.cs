/*
 * Marker exception carrying no data; catch clauses can tell it apart by type.
 */
using System;
using VK_Songs.VKAPI.Method;

namespace VK_Songs.VKAPI.Error
{
    class AudioAccessDeniedException : Exception
    {
        public AudioAccessDeniedException() : base() { }
    }
}
