/*
 * Stores a named sound and its file path as a SQLite row.
 */
using SQLite;

namespace BoxingTimerNew
{
    [Table("Audio")]
    public class Audio
    {
        [PrimaryKey]
        public string Name { get; set; }
        public string File { get; set; }
    }
}
