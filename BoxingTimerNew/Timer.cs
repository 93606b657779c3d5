/*
 * One stored timer: "mm:ss" round, rest and preparation times, a round count, and, for each of
 * three signals, a switch and the Audio name it plays.
 */
using SQLite;

namespace BoxingTimerNew
{
    [Table("Timer")]
    public class Timer
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Title { get; set; }
        public string RoundTime { get; set; }
        public string RestTime { get; set; }
        public int RoundCount { get; set; }
        public string PreparationTime { get; set; }
        public bool IsStartRoundAudio { get; set; }
        /// <summary>
        /// The column names drop the Name suffix, so stored rows keep these names.
        /// </summary>
        [Column("StartRoundAudio")]
        public string StartRoundAudioName { get; set; }
        public bool IsStopRoundAudio { get; set; }
        [Column("StopRoundAudio")]
        public string StopRoundAudioName { get; set; }
        public bool IsBeforeStopRoundAudio { get; set; }
        [Column("BeforeStopRoundAudio")]
        public string BeforeStopRoundAudioName { get; set; }
    }
}
