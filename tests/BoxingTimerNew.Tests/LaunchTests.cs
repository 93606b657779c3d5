/*
 * Runs the launcher on a new private folder and checks the first-run path: the loading screen, the
 * Классический бокс timer screen, and the rows seeded into db.db. It then checks that a preset
 * deleted from the database is added back, and that the program starts under a Latin-script
 * Serbian locale.
 */
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace BoxingTimerNew.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void FirstRunCopiesTheDatabaseSeedsItAndShowsTheTimerScreen()
        {
            var folder = Device.NewFolder();
            var output = Device.Run(folder, "show");

            // The output starts with the private-folder line, which proves the --data folder is
            // the one in use.
            Assert.StartsWith($"private folder: {folder}\n== LoadPage ==\n(loading…)\n", output);
            var screen = Device.LastScreen(output);
            Assert.Contains("[2] Классический бокс ic_down.png", screen);
            Assert.Contains("  Подготовка 00:20\n  00:20\n  Раунд 1 / 12\n", screen);
            Assert.Contains("[5] ic_play.png", screen);
            using var db = new SQLiteConnection(Path.Combine(folder, "db.db"));
            Assert.Equal(4, db.Table<Timer>().Count());
            Assert.Equal(4, db.Table<Audio>().Count());

            // A database from a version with fewer presets gets only the missing ones.
            db.Delete<Timer>(4);
            Device.Run(folder);
            // Exactly four titles come back, so only the deleted preset was re-added and the other
            // three were not added twice.
            Assert.Equal(new[] { "Классический бокс", "Любительский бокс", "ММА", "Табата" }, db.Table<Timer>().Select(t => t.Title));

            // A language with a script: Java names it "sr_RS_#Latn".
            Assert.Contains("  Подготовка 00:20\n", Device.RunIn("sr_Latn_RS.UTF-8", Device.NewFolder(), "show"));
        }
    }
}
