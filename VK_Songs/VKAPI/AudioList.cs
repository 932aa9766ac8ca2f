/*
 * Holds one audio entry from an XML reply, with every field as a string. Only Duration does any
 * work: it turns a count of seconds into clock text when it is set.
 */
namespace VK_Songs.VKAPI {
    using System;
    using VK_Songs.VKAPI;
    using VK_Songs.ViewModel;

    public class AudioList {
        /// <summary>
        /// Holds the already formatted text, so reading Duration never gives back the raw seconds.
        /// </summary>
        private string _duration;

        public string Id { get; set; }
        public string OwnerId { get; set; }
        public string Artist { get; set; }
        public string Title { get; set; }
        public string Duration {
            get { return _duration; }
            set {
                // Conversion happens on set, so a bad value throws inside whichever parser assigns
                // it.
                _duration = SecondToTime(value);
            }
        }
        public string Url { get; set; }
        public string LyricsId { get; set; }
        public string GenreId { get; set; }
        public string NoSearch { get; set; }  
        
        /// <summary>
        /// Переводит секунды в человекопонятный формат ЧЧ:MM:СС.
        /// </summary>
        /// <param name="seconds">Cекунды.</param>
        /// <returns>Время в формате ЧЧ:MM:СС.</returns>
        private string SecondToTime(string seconds) {
            string time = "";
            // Convert.ToInt32 returns 0 for null, which gives "00"; non-numeric text throws
            // FormatException.
            int seconds_int = Convert.ToInt32(seconds);
            // Examples: 3725 gives 1:02:05 and 125 gives 2:05, while 7 gives 07 with no minutes
            // part at all.
            if (seconds_int > (60 * 60) - 1) {
                time = ((seconds_int / (60 * 60)).ToString("0") + ":"
                            + ((seconds_int % (60 * 60)) / 60).ToString("00") + ":"
                                + ((seconds_int % (60 * 60)) % 60).ToString("00"));
            } else if (seconds_int > 59) {
                int intMinytes = seconds_int / 60;
                time = (intMinytes.ToString("0") + ":" + (seconds_int % 60).ToString("00"));
            } else {
                time = (seconds_int.ToString("00"));
            }
            return (time);
        }
    }
}
