/*
 * Turns an error code string from the VK API into a typed exception; codes without their own type
 * become a general VKException.
 */
using VK_Songs.VKAPI.Error;

namespace VK_Songs.VKAPI
{
    class VKError
    {
        /// <summary>
        /// Never returns normally, because every branch throws.
        /// </summary>
        public static void Error(string code)
        {
            switch (code)
            {
                case "5":
                    throw new AuthorizationFailException();
                case "15":
                    throw new VKAccessDeniedException();
                case "200":
                    throw new AlbumAccessDeniedException();
                case "201":
                    throw new AudioAccessDeniedException();
                default:
                    throw new VKException();
            }
        }
    }
}
