/*
 * Drives the settings page through the launcher and checks both the screens it prints and the rows
 * left in db.db. Each Device.Run is a new process on the same folder, so only what reached db.db
 * carries over from one run to the next. A fresh folder is seeded with the four presets as rows 1
 * to 4, so the first timer a user adds is row 5.
 */
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace BoxingTimerNew.Tests
{
    /// <summary>
    /// The settings page: adding, editing, renaming, resetting and deleting timers.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Opens its own connection on db.db after the run's process has exited and looks the row
        /// up by its id. The tests read a null result as a deleted row.
        /// </summary>
        private static Timer StoredTimer(string folder, int id)
        {
            using var db = new SQLiteConnection(Path.Combine(folder, "db.db"));
            return db.Find<Timer>(id);
        }

        /// <summary>
        /// Inserts rows straight into db.db, outside the app, titled T0, T1 and so on. The next
        /// Device.Run reads them as if the user had made them.
        /// </summary>
        private static void AddStoredTimers(string folder, int count)
        {
            using var db = new SQLiteConnection(Path.Combine(folder, "db.db"));
            for (int i = 0; i < count; i++)
                db.Insert(new Timer { Title = $"T{i}", RoundTime = "03:00", RestTime = "01:00", PreparationTime = "00:20", RoundCount = 12 });
        }

        [Fact]
        public void AddingATimerOpensItInSettingsWithTheFirstPresetsValuesAndTheNextFreeName()
        {
            var folder = Device.NewFolder();
            var screen = Device.LastScreen(Device.Run(folder, "tap Классический", "tap Добавить"));
            Assert.Contains("== SettingPage ==", screen);
            Assert.Contains("[4] [Мои таймеры 1]\nВремя раунда\n[5] [03:00]\nВремя отдыха\n[6] [01:00]\nВремя подготовки\n[7] [00:20]\nКоличество раундов\n[8] [12]\n", screen);

            // The second run adds from the settings list. The first added timer took row 5, so Мои
            // таймеры 2 is row 6, and the list marks it as the open one.
            screen = Device.LastScreen(Device.Run(folder, "rotate", "tap ic_set", "tap Добавить новый таймер"));
            Assert.Contains("[8] Мои таймеры 1\n[9] Мои таймеры 2 {#FFD6D6D6}\n", screen);
            Assert.Equal("Мои таймеры 2", StoredTimer(folder, 6).Title);
        }

        [Fact]
        public void WithFiftyTimersThePickerHidesAdd()
        {
            var folder = Device.NewFolder();
            Device.Run(folder);
            // The run with no commands only seeds the four presets. Adding 45 makes 49 timers and
            // Добавить still shows; one more makes 50 and it is hidden, so the limit counts
            // presets too.
            AddStoredTimers(folder, 45);
            Assert.Contains("Добавить", Device.LastScreen(Device.Run(folder, "tap Классический")));
            AddStoredTimers(folder, 1);
            Assert.DoesNotContain("Добавить", Device.LastScreen(Device.Run(folder, "tap Классический")));
        }

        [Fact]
        public void TimePickerWritesMinutesAndSecondsOnOkAndKeepsTheOldValueOnCancel()
        {
            var folder = Device.NewFolder();
            // In the time picker, up 1 and down 1 step the minutes field and up 2 steps the
            // seconds. On Ок, 03:00 becomes 04:01; 00:20 stays after Отмена; 01:00 with one minute
            // down is stored as 00:01, not 00:00.
            var output = Device.Run(folder, "tap ic_set", "tap [03:00]", "up 1", "up 2", "tap Ок",
                "tap [00:20]", "show", "tap Отмена", "tap [01:00]", "down 1", "tap Ок", "back", "show");
            Assert.Contains("== TimerPickerPage ==\nВремя подготовки\nмин\nсек\n00\n20\n[1] - 0 +\n[2] - 20 +\n", output);
            Assert.Contains("  Подготовка 00:20\n  00:20\n", Device.LastScreen(output));
            var timer = StoredTimer(folder, 1);
            Assert.Equal(("04:01", "00:01", "00:20"), (timer.RoundTime, timer.RestTime, timer.PreparationTime));
        }

        [Fact]
        public void NumberPickerKeepsTheRoundCountWithinOneToAHundred()
        {
            var folder = Device.NewFolder();
            // Twelve steps down from 12 would reach 0, but the picker stops at 1. No Ок is tapped,
            // so the next run still finds [12] to tap.
            var output = Device.Run(folder, new[] { "tap ic_set", "tap [12]" }.Concat(Enumerable.Repeat("down 1", 12)).Append("show").ToArray());
            Assert.Contains("== NumberPickerPage ==\nКоличество раундов\n1\n[1] - 1 +\n", Device.LastScreen(output));

            // 12 plus 90 steps would be 102, but the count is capped at 100. Ок and then back
            // write it to db.db.
            Device.Run(folder, new[] { "tap ic_set", "tap [12]" }.Concat(Enumerable.Repeat("up 1", 90)).Append("tap Ок").Append("back").ToArray());
            Assert.Equal(100, StoredTimer(folder, 1).RoundCount);
            Assert.Contains("  Раунд 1 / 100\n", Device.LastScreen(Device.Run(folder, "show")));
        }

        [Fact]
        public void RenamingTrimsCutsToSixteenAndRefusesTakenOrEmptyNames()
        {
            var folder = Device.NewFolder();
            // type 4 enters the rest of the command into field 4, spaces included. Each yes
            // dismisses the alert before the next name is typed.
            var output = Device.Run(folder, "tap Классический", "tap Добавить", "type 4   Round One  ", "done", "show",
                "type 4 A very long timer name", "done", "show", "yes",
                "type 4 Табата", "done", "show", "yes", "type 4 ", "done", "show");
            var screens = Device.Screens(output).Where(s => s.Contains("[4] [")).Distinct().ToArray();
            Assert.Contains(screens, s => s.Contains("[4] [Round One]\n") && !s.Contains("!!"));
            // The 22-character name is cut to its first 16 characters, "A very long time", and an
            // alert is shown alongside it.
            Assert.Contains(screens, s => s.Contains("[4] [A very long time]\n") && s.Contains("!! Сообщение: Длина имени не более 50 символов"));
            // The taken name falls back to Мои таймеры 1, not to the cut name accepted just before
            // it; the empty name checked next ends the same way.
            Assert.Contains(screens, s => s.Contains("[4] [Мои таймеры 1]\n") && s.Contains("!! Сообщение: Таймер с таким именем уже существует"));
            Assert.Contains("[4] [Мои таймеры 1]\n", Device.LastScreen(output));

            // back saves the typed name, so the picker in the next run lists the timer as Mine.
            Device.Run(folder, "tap 2", "tap Добавить", "type 4 Mine", "done", "back");
            Assert.Contains("[6] Mine {#FF3192B3}\n", Device.LastScreen(Device.Run(folder, "tap Mine")));
        }

        [Fact]
        public void ResetAfterAConfirmPutsThePresetsValuesBack()
        {
            var folder = Device.NewFolder();
            var commands = new[] { "tap ic_set", "tap [12]", "down 1", "tap Ок", "tap ic_reset" };
            // Each run starts from the stored 12, lowers it to 11 and taps reset. Answering no
            // keeps 11 on screen; answering yes puts 12 back.
            Assert.Contains("!! Подтвердить: Сбросить настройки к значениям по умолчанию? — yes: Да · no: Нет", Device.LastScreen(Device.Run(folder, commands)));
            Assert.Contains("[6] [11]\n", Device.LastScreen(Device.Run(folder, commands.Append("no").ToArray())));
            Assert.Contains("[6] [12]\n", Device.LastScreen(Device.Run(folder, commands.Append("yes").ToArray())));

            // ММА is row 3 with 5 rounds. After it is lowered to 4, reset restores its own 5.
            Device.Run(folder, "tap Классический", "tap ММА", "tap ic_set", "tap [5]", "down 1", "tap Ок", "tap ic_reset", "yes", "back");
            Assert.Equal(5, StoredTimer(folder, 3).RoundCount);
            // A timer added while ММА is selected starts with 12 rounds, and reset also gives 12,
            // not ММА's 5. This is the first user timer in this folder, so it is row 5.
            Device.Run(folder, "tap ММА", "tap Добавить", "tap [12]", "down 1", "tap Ок", "tap ic_reset", "yes", "back");
            Assert.Equal(12, StoredTimer(folder, 5).RoundCount);
        }

        [Fact]
        public void DeletingAUserTimerAfterAConfirmOpensThePreviousOneOrClosesSettings()
        {
            var folder = Device.NewFolder();
            // The first confirm is answered no and the timer stays. The second is answered yes,
            // and without rotate the settings close to the main page.
            var output = Device.Run(folder, "tap Классический", "tap Добавить", "tap ic_del", "show", "no", "tap ic_del", "yes");
            Assert.Contains("!! Подтвердить: Таймер [Мои таймеры 1] будет безвозвратно удален. Продолжить?", output);
            Assert.Contains("== MainPage ==", Device.LastScreen(output));
            Assert.Null(StoredTimer(folder, 5));

            // After rotate, deleting opens the row before the deleted one, the preset Табата (row
            // 4), whose name field is disabled.
            output = Device.Run(folder, "rotate", "tap Классический", "tap Добавить", "tap ic_del", "yes");
            Assert.Contains("[7] Табата {#FFD6D6D6}\nИмя таймера\n[Табата] (disabled)\n", Device.LastScreen(output));
            Assert.Null(StoredTimer(folder, 6));

            // The first timer in the table has none before it: the first one left opens.
            using (var db = new SQLiteConnection(Path.Combine(folder, "db.db")))
            {
                // Mine is inserted into an empty table. The next launch adds the missing presets
                // after it, so timers are left to open once Mine is deleted.
                db.DeleteAll<Timer>();
                db.Insert(new Timer { Title = "Mine", RoundTime = "03:00", RestTime = "01:00", PreparationTime = "00:20", RoundCount = 12 });
            }
            output = Device.Run(folder, "rotate", "tap ic_set", "tap ic_del", "yes");
            Assert.Contains("[4] Любительский бокс {#FFD6D6D6}\n", Device.LastScreen(output));
        }

        [Fact]
        public void TheSettingsListSavesTheOpenTimerAndOpensTheTappedOneUnlessItsNameIsTaken()
        {
            var folder = Device.NewFolder();
            // The round time goes from 03:00 to 04:00, and then Табата, a name held by a preset,
            // is typed before another timer is tapped.
            var commands = new[] { "rotate", "tap Классический", "tap Добавить", "tap [03:00]", "up 1", "tap Ок", "type 10 Табата", "tap Любительский" };
            // On a separate folder, the taken name blocks the switch. The open timer stays marked,
            // and the list shows its typed name next to the preset Табата.
            Assert.Contains("[5] Любительский бокс\n[6] ММА\n[7] Табата\n[8] Табата {#FFD6D6D6}\n", Device.LastScreen(Device.Run(Device.NewFolder(), commands)));
            // With a free name the switch goes through. Row 5 is saved as Mine with 04:00, and
            // Любительский бокс opens with its 02:00.
            var output = Device.Run(folder, commands.Concat(new[] { "type 10 Mine", "tap Любительский" }).ToArray());
            Assert.Contains("[5] Любительский бокс {#FFD6D6D6}\n", Device.LastScreen(output));
            Assert.Contains("[9] [02:00]\n", Device.LastScreen(output));
            var timer = StoredTimer(folder, 5);
            Assert.Equal(("Mine", "04:00"), (timer.Title, timer.RoundTime));

            // ic_set here opens row 2, the timer opened last. Adding a new timer from the list
            // saves the open one first, so its 02:00 plus one minute is stored as 03:00.
            Device.Run(folder, "rotate", "tap ic_set", "tap [02:00]", "up 1", "tap Ок", "tap Добавить новый таймер");
            Assert.Equal("03:00", StoredTimer(folder, 2).RoundTime);
        }

        [Fact]
        public void BackClosesAnOpenPickerAsCancelOtherwiseSavesAndClosesSettings()
        {
            var folder = Device.NewFolder();
            // back with a picker open acts as cancel, so the round time, count and sound keep
            // 03:00, 12 and Gong. back with no picker open saves the 00:01 rest time and closes
            // settings.
            var output = Device.Run(folder, "tap ic_set", "tap [03:00]", "up 1", "back", "show", "tap [12]", "up 1", "back", "show",
                "tap [Gong]", "tap Warning", "back", "show", "tap [01:00]", "down 1", "tap Ок", "back", "show");
            var screens = Device.Screens(output);
            Assert.Contains("== MainPage ==", screens[^1]);
            var timer = StoredTimer(folder, 1);
            Assert.Equal(("03:00", "00:01", 12, "Gong"), (timer.RoundTime, timer.RestTime, timer.RoundCount, timer.StartRoundAudioName));
        }
    }
}
