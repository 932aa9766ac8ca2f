/*
 * Marker exception with no data; it is recognised by its type alone.
 */
using System;

namespace VK_Songs.VKAPI.Error
{
    class AuthorizationFailException : Exception
    {
        public AuthorizationFailException() : base() { }
    }
}
