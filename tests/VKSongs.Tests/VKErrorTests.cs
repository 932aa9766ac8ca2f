/*
 * Checks that Parsers.MusicResponceParser turns a VK error response into an exception chosen by
 * error_code. Codes 5, 15, 200 and 201 each map to their own exception type, and 100 maps to the
 * base VKException.
 */
using System;
using VK_Songs.VKAPI;
using VK_Songs.VKAPI.Error;
using Xunit;

namespace VKSongs.Tests
{
    public class VKErrorTests
    {
        [Theory]
        [InlineData("5", typeof(AuthorizationFailException))]
        [InlineData("15", typeof(VKAccessDeniedException))]
        [InlineData("200", typeof(AlbumAccessDeniedException))]
        [InlineData("201", typeof(AudioAccessDeniedException))]
        [InlineData("100", typeof(VKException))]
        public void ErrorCodeRaisesItsException(string code, Type expected)
        {
            string xml = "<error><error_code>" + code + "</error_code><error_msg>x</error_msg></error>";

            // IsType demands the exact type, so a subclass would fail the row for code 100.
            Assert.IsType(expected, Record.Exception(() => Parsers.MusicResponceParser(xml)));
        }
    }
}
