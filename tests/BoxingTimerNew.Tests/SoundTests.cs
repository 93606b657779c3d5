/*
 * Drives the app through scripted runs and checks the printed screens, the played-sound lines and
 * the files in the folder's sound directory. Each test makes one folder with Device.NewFolder and
 * passes it to several Device.Run calls, so a later run sees what an earlier run stored there,
 * such as a chosen sound or imported files. In the screen text, the {#FF3192B3} tag follows the
 * entry that is currently selected.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace BoxingTimerNew.Tests
{
    /// <summary>
    /// The sound list: choosing, switching, importing and deleting sounds.
    /// </summary>
    public class SoundTests
    {
        [Fact]
        public void ChosenSoundIsWrittenBackOnOkKeptOnCancelSwitchedOffAndHeardOnTheNextRun()
        {
            var folder = Device.NewFolder();
            // The script opens the [Gong] signal entry, picks Warning and confirms with Ок, then
            // opens [Knock twice], picks Gong and leaves with Отмена, and ends with tap 12 and
            // back.
            var output = Device.Run(folder, "tap ic_set", "tap [Gong]", "show", "tap Warning", "tap Ок",
                "tap [Knock twice]", "tap Gong", "tap Отмена", "tap 12", "back");
            var screens = Device.Screens(output);
            // The picker opened from the [Gong] entry lists the add icon first and the four
            // built-in sounds after it, with the tag on the sound the entry already uses.
            Assert.Contains(screens, s => s.StartsWith("== SoundPage ==\nВыбор звукового сигнала\n[1] ic_add.png\n[2] Gong {#FF3192B3}\n[3] Gong twice\n[4] Warning\n[5] Knock twice\n"));
            Assert.Contains(screens, s => s.Contains("[4] Warning {#FF3192B3}\n"));
            // Tapping a sound in the picker plays it, so this line shows that Warning is the file
            // before_stop_round.wav.
            Assert.Contains("♪ playing before_stop_round.wav", output);
            // Ок wrote Warning back to its entry, while Отмена left the Knock twice entry
            // unchanged; after tap 12 that entry is listed as disabled.
            Assert.Contains(screens, s => s.Contains("[7] [Warning]\n") && s.Contains("[Knock twice] (disabled)\n[11] off"));

            // Reusing the folder, this run hears the stored choices: against the default gong,
            // knock_twice, gong_twice, knock_twice, gong sequence, both gong plays are now Warning
            // and the knock plays are gone.
            output = Device.Run(folder, "tap ic_play", "wait 261");
            Assert.Equal(new[] { "♪ playing before_stop_round.wav", "♪ playing gong_twice.wav", "♪ playing before_stop_round.wav" },
                output.Split('\n').Where(l => l.StartsWith("♪")).ToArray());
        }

        [Fact]
        public void ImportTakesPlayableWavOrMp3UnderUniqueNamesUpToTenAndRefusesTheRest()
        {
            var folder = Device.NewFolder();
            // bell.wav is a copy of the shipped gong, so it plays; bad.mp3 has an allowed
            // extension but text content, and notes.txt has neither.
            var files = Directory.CreateTempSubdirectory("sounds").FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "gong.wav"), Path.Combine(files, "bell.wav"));
            File.WriteAllText(Path.Combine(files, "bad.mp3"), "not a sound");
            File.WriteAllText(Path.Combine(files, "notes.txt"), "text");
            var open = new[] { "tap ic_set", "tap [Gong]", "tap ic_add" };

            // Without an answer the run ends on the storage permission prompt.
            var screen = Device.LastScreen(Device.Run(folder, open));
            Assert.Contains("!! allow android.permission.WRITE_EXTERNAL_STORAGE? — yes · no\n", screen);
            screen = Device.LastScreen(Device.Run(folder, open.Append("no").ToArray()));
            Assert.DoesNotContain("!!", screen);
            // Refusing the permission closes the prompt and leaves no sound directory behind.
            Assert.False(Directory.Exists(Path.Combine(folder, "sound")));

            var output = Device.Run(folder, open.Concat(new[] { "yes", "pick " + Path.Combine(files, "bell.wav"),
                "tap ic_add", "pick " + Path.Combine(files, "bell.wav"), "tap ic_add", "pick " + Path.Combine(files, "notes.txt") }).ToArray());
            Assert.Contains("♪ playing bell.wav", output);
            // The second import of the same file is stored as bell1, gets the selection tag and
            // shows its own delete icon.
            Assert.Contains("[8] · {#FF3192B3}\n  bell1\n  [9] ic_del.png\n", output);
            Assert.Contains("!! Сообщение: mp3,wav — yes/no: Ок", Device.LastScreen(output));
            // bad.mp3 is refused with the same message as notes.txt, so the extension alone does
            // not get a file in.
            output = Device.Run(folder, open.Concat(new[] { "yes", "pick " + Path.Combine(files, "bad.mp3"), "show" }).ToArray());
            Assert.Contains("!! Сообщение: mp3,wav — yes/no: Ок", Device.LastScreen(output));
            // Only the two copies of bell.wav reach the sound directory.
            Assert.Equal(new[] { "bell.wav", "bell1.wav" }, Directory.GetFiles(Path.Combine(folder, "sound")).Select(Path.GetFileName).OrderBy(f => f));

            // With bell and bell1 already stored, this run tries five more imports; the screen
            // must end with bell5 listed and no add entry, which moves Gong up to [1].
            var more = Enumerable.Range(0, 4).SelectMany(i => new[] { "tap ic_add", "pick " + Path.Combine(files, "bell.wav") });
            screen = Device.LastScreen(Device.Run(folder, open.Concat(new[] { "yes", "pick " + Path.Combine(files, "bell.wav") }).Concat(more).ToArray()));
            Assert.Contains("Выбор звукового сигнала\n[1] Gong\n", screen);
            Assert.Contains("  bell5\n", screen);
            Assert.DoesNotContain("ic_add.png", screen);
        }

        [Fact]
        public void OnlyAnImportedSoundCanBeDeletedAndOnlyAfterAConfirm()
        {
            var folder = Device.NewFolder();
            var bell = Path.Combine(Directory.CreateTempSubdirectory("sounds").FullName, "bell.wav");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets", "gong.wav"), bell);
            // The script imports bell, taps its delete icon, answers no, confirms with Ок and goes
            // back.
            var output = Device.Run(folder, "tap ic_set", "tap [Gong]", "tap ic_add", "yes", "pick " + bell, "tap ic_del", "no", "tap Ок", "back");
            var screen = Device.Screens(output).Last(s => s.StartsWith("== SoundPage"));
            // Only the imported sound has a delete icon, and after the refused delete bell is
            // still listed and selected.
            Assert.Equal(1, screen.Split('\n').Count(l => l.Contains("ic_del.png")));
            Assert.Contains("[2] Gong\n[3] Gong twice\n[4] Warning\n[5] Knock twice\n[6] · {#FF3192B3}\n  bell\n", screen);

            // A different signal entry is opened; its list still offers bell for deletion, the
            // confirm prompt appears, and yes removes both the entry and the file.
            output = Device.Run(folder, "tap ic_set", "tap [Gong twice]", "tap ic_del", "show", "yes");
            Assert.Contains("!! Подтвердить: Вы уверены? — yes: Да · no: Нет", output);
            Assert.DoesNotContain("bell", Device.LastScreen(output));
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "sound")));
            // The timer still names the deleted sound: its round starts silently.
            Assert.DoesNotContain("♪", Device.Run(folder, "tap ic_play", "wait 21"));
        }
    }
}
