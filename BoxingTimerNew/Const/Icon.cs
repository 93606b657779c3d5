/*
 * File names of nine PNG icons.
 */
namespace BoxingTimerNew.Const
{
    public static class Icon
    {
        /// <summary>
        /// These are static fields, not const, so any code can reassign them at run time.
        /// </summary>
        public static string Play = "ic_play.png";
        public static string Pause = "ic_pause.png";
        public static string Down = "ic_down.png";
        public static string Settings = "ic_set.png";
        public static string Reset = "ic_reset.png";
        public static string Exit = "ic_exit.png";
        public static string Back = "ic_back.png";
        public static string Del = "ic_del.png";
        public static string Add = "ic_add.png";
    }
}
