/*
 * Returns the lowercase hex MD5 digest of a string's UTF-8 bytes; Auth uses it to build request
 * signatures.
 */
using System.Text;
using System.Security.Cryptography;

namespace VK_Songs.Helpers
{
    public static class MD5HashHelper
    {
        static public string Hash(string stringData)
        {
            MD5 md5 = MD5.Create();

            var buffer = md5.ComputeHash(Encoding.UTF8.GetBytes(stringData));
            var sb = new StringBuilder();

            for (var i = 0; i < buffer.Length; i++)
            {
                // x2 writes each byte as two lowercase digits, so 10 becomes 0a and the 16-byte
                // digest becomes 32 characters.
                sb.Append(buffer[i].ToString("x2"));
            }

            return sb.ToString();
        }

    }
}
