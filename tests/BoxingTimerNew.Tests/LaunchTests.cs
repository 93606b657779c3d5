using System.IO;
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

            Assert.StartsWith($"private folder: {folder}\n== LoadPage ==\n(loading…)\n", output);
            var screen = Device.LastScreen(output);
            Assert.Contains("[2] Классический бокс ic_down.png", screen);
            Assert.Contains("  Подготовка 00:20\n  00:20\n  Раунд 1 / 12\n", screen);
            Assert.Contains("[5] ic_play.png", screen);
            using var db = new SQLiteConnection(Path.Combine(folder, "db.db"));
            Assert.Equal(4, db.Table<Timer>().Count());
            Assert.Equal(4, db.Table<Audio>().Count());
        }
    }
}
