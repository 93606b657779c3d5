/*
 * Sound constants: an upper count of 10, a display name and a file name for each of four sounds,
 * and the file extensions accepted.
 */
namespace BoxingTimerNew.Const
{
    public static class Audio
    {
        public const byte CountMax = 10;
        public const string GongName = "Gong";
        public const string GongFile = "gong.wav";

        public const string GongTwiceName  = "Gong twice";
        public const string GongTwiceFile = "gong_twice.wav";
        
        public const string WarningName = "Warning";
        public const string WarningFile = "before_stop_round.wav";
        
        public const string KnockTwiceName = "Knock twice";
        public const string KnockTwiceFile = "knock_twice.wav";
        
        /// <summary>
        /// Unlike the other members this is a mutable static array, not a const, and its extensions
        /// carry no leading dot.
        /// </summary>
        public static string[] FileExtentions = new[]{"wav","mp3"};
    }
}
