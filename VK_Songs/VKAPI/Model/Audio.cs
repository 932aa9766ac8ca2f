/*
 * Holds one audio track as strings parsed from API XML, with Duration kept as clock text.
 */
using System;

namespace VK_Songs.VKAPI.Model
{
    public class Audio
    {
        private string _duration;

        public string Id { get; set; }
        public string OwnerId { get; set; }
        public string Artist { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// The setter expects a whole-second count and stores only the formatted result.
        /// </summary>
        public string Duration {get{return _duration;} set {_duration = SecondToTime(value);}}
        public string Url { get; set; }
        public string LyricsId { get; set; }
        public string GenreId { get; set; }
        public string NoSearch { get; set; }

        /// <summary>
        /// Formats seconds as h:mm:ss, m:ss or two digits: 3725 gives 1:02:05, 125 gives 2:05, 5
        /// gives 05. Non-numeric text throws FormatException; null converts to 0.
        /// </summary>
        private static string SecondToTime(string seconds)
        {
            string duration = "";
            int sec = Convert.ToInt32(seconds);

            if (sec > 3599)
            {
                duration = (sec / 3600).ToString("0") + ":" + ((sec % 3600) / 60).ToString("00") + ":" + ((sec % 3600) % 60).ToString("00");
            }
            else if (sec > 59)
            {
                int min = sec / 60;
                duration = min.ToString("0") + ":" + (sec % 60).ToString("00");
            }
            else
            {
                duration = sec.ToString("00");
            }
            return duration;
        }
    }
}
