/*
 * Holds the built-in data: four timer presets, the sounds they refer to, and a display label for
 * each timer phase. At startup TimerHelper seeds the database from these lists and refreshes its
 * stored rows from them. Preset times are "mm:ss" strings, which the rest of the code splits on
 * ':'.
 */
using System.Collections.Generic;

namespace BoxingTimerNew
{
    public static class Dictionary
    {
        /// <summary>
        /// Order matters here. TimerHelper pairs stored timers with these presets by list position
        /// and overwrites any stored title that differs from the preset at the same index. When
        /// fewer rows are stored than there are presets, it inserts only the presets past the
        /// stored count.
        /// </summary>
        public static List<Timer> TimersDic = new List<Timer>(new Timer[] {
            new Timer
            {
                // Titles are resource strings, so a stored title that no longer matches the
                // resource text is rewritten on the next start.
                Id=0,
                Title=Res.BOXING_CLASSIC,
                RoundTime="03:00",
                RestTime="01:00",
                PreparationTime="00:20",
                RoundCount=12,
                IsStartRoundAudio=true,
                StartRoundAudioName=Const.Audio.GongName,
                IsStopRoundAudio=true,
                StopRoundAudioName=Const.Audio.GongTwiceName,
                IsBeforeStopRoundAudio=true,
                BeforeStopRoundAudioName=Const.Audio.KnockTwiceName
            },
            new Timer
            {
                Id=1,
                Title=Res.BOXING_AMATEUR,
                RoundTime="02:00",
                RestTime="01:00",
                PreparationTime="00:20",
                RoundCount=8,
                IsStartRoundAudio=true,
                StartRoundAudioName=Const.Audio.GongName,
                IsStopRoundAudio=true,
                StopRoundAudioName=Const.Audio.GongTwiceName,
                IsBeforeStopRoundAudio=true,
                BeforeStopRoundAudioName=Const.Audio.KnockTwiceName
            },
            new Timer
            {
                Id=2,
                Title=Res.MMA,
                RoundTime="05:00",
                RestTime="01:00",
                PreparationTime="00:20",
                RoundCount=5,
                IsStartRoundAudio=true,
                StartRoundAudioName=Const.Audio.GongName,
                IsStopRoundAudio=true,
                StopRoundAudioName=Const.Audio.GongTwiceName,
                IsBeforeStopRoundAudio=true,
                BeforeStopRoundAudioName=Const.Audio.KnockTwiceName
            },
            new Timer
            {
                Id=3,
                Title=Res.TABATA,
                RoundTime="00:20",
                RestTime="00:10",
                PreparationTime="00:20",
                RoundCount=8,
                IsStartRoundAudio=true,
                StartRoundAudioName=Const.Audio.WarningName,
                IsStopRoundAudio=true,
                StopRoundAudioName=Const.Audio.WarningName,
                IsBeforeStopRoundAudio=false
            }
        });

        /// <summary>
        /// Built-in sounds. Timers refer to them by Name; a name that is no longer in the table
        /// plays nothing.
        /// </summary>
        public static readonly List<Audio> AudioDic = new List<Audio>(new Audio[]
        {
            new Audio
            {
                // Name is the primary key and the only field TimerHelper matches on. On startup
                // only File is copied back to an existing row with that name.
                Name=Const.Audio.GongName,
                File=Const.Audio.GongFile
            },
            new Audio
            {
                Name=Const.Audio.GongTwiceName,
                File=Const.Audio.GongTwiceFile
            },
            new Audio
            {
                Name=Const.Audio.WarningName,
                File=Const.Audio.WarningFile
            },
            new Audio
            {
                Name=Const.Audio.KnockTwiceName,
                File=Const.Audio.KnockTwiceFile
            },
        });

        /// <summary>
        /// Gives a display label for each of the three phases the countdown moves through.
        /// </summary>
        public static readonly Dictionary<TimerType, string> TimerTypeDic = new Dictionary<TimerType, string>
        {
            {TimerType.Preparation, Res.PREPARATION},
            {TimerType.Round, Res.ROUND},
            {TimerType.Rest, Res.REST}
        };
    }
}
