/*
 * Contract that turns a database file name into a full path.
 */
namespace BoxingTimerNew
{
    public interface ISQLite
    {
        string GetDatabasePath(string filename);
    }
}
