/*
 * File and folder names for the database and the sounds.
 */
namespace BoxingTimerNew.Const
{
    public static class Path
    {
        public const string Db = "db.db";
        public const string Sound = "sound";
    }
}
