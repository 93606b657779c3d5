/*
 * Opens one shared SQLite connection when Repository is first touched, at a path resolved by the
 * platform's ISQLite service.
 */
using SQLite;

using Xamarin.Forms;

namespace BoxingTimerNew
{
    public static class Repository
    {
        public static SQLiteConnection Database;

        #region Constructor

        static Repository()
        {
            Database = new SQLiteConnection(DependencyService.Get<ISQLite>().GetDatabasePath(Const.Path.Db), true);
        }

        #endregion
    }
}
