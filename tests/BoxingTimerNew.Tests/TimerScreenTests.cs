/*
 * Drives the timer screen through scripted runs and checks the printed screens, the played sounds,
 * the volume lines and the saved property file. Most tests start from a fresh folder;
 * SignalsFollowTheTimersSwitches and ChoosingATimerMakesItCurrentAlsoAfterARestart reuse one
 * folder so later runs see what earlier runs stored. TabataAfter first makes Tabata the current
 * timer, and Played reduces output to sound file names in play order.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace BoxingTimerNew.Tests
{
    /// <summary>
    /// The timer screen: countdown, signals, reset, exit, choosing a timer, rotation and keys.
    /// </summary>
    public class TimerScreenTests
    {
        /// <summary>
        /// Each sound line is "♪ playing " and a file name; dropping its 10 characters turns "♪
        /// playing gong.wav" into "gong.wav".
        /// </summary>
        private static string[] Played(string output) =>
            output.Split('\n').Where(l => l.StartsWith("♪ playing ")).Select(l => l.Substring(10)).ToArray();

        /// <summary>
        /// A new folder per call keeps each check independent; the trailing show makes the state
        /// after the last command the last screen.
        /// </summary>
        private static string TabataAfter(params string[] commands) =>
            Device.LastScreen(Device.Run(Device.NewFolder(), new[] { "tap Классический", "tap Табата" }.Concat(commands).Append("show").ToArray()));

        [Fact]
        public void CountdownGoesThroughThePhasesPausesHidesThePanelsAndStartsOverAfterTheLastRound()
        {
            // Tabata prepares for 20 seconds, so after 4 seconds the countdown reads 00:16 and the
            // screen is kept on while it runs.
            var screen = TabataAfter("tap ic_play", "wait 4");
            Assert.Contains("== MainPage == (screen kept on)", screen);
            Assert.Contains("  Подготовка 00:20\n  00:16\n", screen);
            Assert.Contains("ic_pause.png", screen);
            // The controls still show after 4 seconds but are hidden after 5, and a tap brings
            // them back.
            Assert.DoesNotContain("ic_pause.png", TabataAfter("tap ic_play", "wait 5"));
            Assert.Contains("ic_pause.png", TabataAfter("tap ic_play", "wait 5", "tap 1"));

            // Phase changes follow the durations: 20 s of preparation ends at 20, the first 20 s
            // round ends at 40 with a 10 s rest, and round 2 starts at 50.
            Assert.Contains("  Раунд 00:20\n  00:20\n  Раунд 1 / 8\n", TabataAfter("tap ic_play", "wait 20"));
            Assert.Contains("  Отдых 00:10\n  00:10\n  Раунд 1 / 8\n", TabataAfter("tap ic_play", "wait 40"));
            Assert.Contains("  Раунд 00:20\n  00:20\n  Раунд 2 / 8\n", TabataAfter("tap ic_play", "wait 50"));

            // Paused time does not count: 3 seconds before the pause and 1 after it give 00:16
            // again, even with 30 seconds waited while paused.
            screen = TabataAfter("tap ic_play", "wait 3", "tap 1", "tap ic_pause", "wait 30", "tap ic_play", "wait 1");
            Assert.Contains("  Подготовка 00:20\n  00:16\n", screen);
            Assert.Contains("== MainPage == (screen kept on)", screen);
            // The screen is only kept on while the countdown runs.
            Assert.DoesNotContain("screen kept on", TabataAfter("tap ic_play", "wait 3", "tap 1", "tap ic_pause"));

            // After the eighth round the countdown stops at 00:00, the screen is no longer kept on
            // and play shows again; pressing play then starts over from preparation in round 1.
            screen = TabataAfter("tap ic_play", "wait 300");
            Assert.Contains("== MainPage ==\n", screen);
            Assert.Contains("  Раунд 00:20\n  00:00\n  Раунд 8 / 8\n", screen);
            Assert.Contains("ic_play.png", screen);
            Assert.Contains("  Подготовка 00:20\n  00:19\n  Раунд 1 / 8\n", TabataAfter("tap ic_play", "wait 300", "tap ic_play", "wait 1"));
        }

        [Fact]
        public void SignalsFollowTheTimersSwitches()
        {
            var folder = Device.NewFolder();
            // The timer current in a new folder plays five signals in 261 seconds.
            var output = Device.Run(folder, "tap ic_play", "wait 261");
            Assert.Equal(new[] { "gong.wav", "knock_twice.wav", "gong_twice.wav", "knock_twice.wav", "gong.wav" }, Played(output));

            // Tapping 8 in the settings drops both gong.wav plays from the next run in the same
            // folder.
            Device.Run(folder, "tap ic_set", "tap 8", "back");
            output = Device.Run(folder, "tap ic_play", "wait 261");
            Assert.Equal(new[] { "knock_twice.wav", "gong_twice.wav", "knock_twice.wav" }, Played(output));

            // For Tabata, 250 seconds give 16 plays of before_stop_round.wav, and tapping 10 in
            // its settings halves that to 8.
            Device.Run(folder, "tap Классический", "tap Табата");
            output = Device.Run(folder, "tap ic_play", "wait 250");
            Assert.Equal(Enumerable.Repeat("before_stop_round.wav", 16).ToArray(), Played(output));

            Device.Run(folder, "tap ic_set", "tap 10", "back");
            output = Device.Run(folder, "tap ic_play", "wait 250");
            Assert.Equal(Enumerable.Repeat("before_stop_round.wav", 8).ToArray(), Played(output));
        }

        [Fact]
        public void ResetPutsTheRunningTimerBackToItsStartValues()
        {
            // Reset during the running countdown brings back 00:20 and round 1 of 12, and the 3
            // seconds waited after it do not move the countdown, so the timer is also stopped.
            var screen = Device.LastScreen(Device.Run(Device.NewFolder(), "tap ic_play", "wait 25", "tap 1", "tap ic_reset", "wait 3", "show"));
            Assert.Contains("  Подготовка 00:20\n  00:20\n  Раунд 1 / 12\n", screen);
            Assert.Contains("ic_play.png", screen);
        }

        [Fact]
        public void ExitFinishesTheActivityAndSavesTheProperties()
        {
            var folder = Device.NewFolder();
            // MMA is third in the timer picker, and exiting writes 3 as CurrentTimerId into
            // PropertyStore.forms in the folder.
            var output = Device.Run(folder, "tap Классический", "tap ММА", "tap ic_exit", "show");
            Assert.EndsWith("(the app has finished)\n", output);
            Assert.Contains("<Key>CurrentTimerId</Key><Value i:type=\"a:int\" xmlns:a=\"http://www.w3.org/2001/XMLSchema\">3</Value>",
                File.ReadAllText(Path.Combine(folder, "PropertyStore.forms")));
        }

        [Fact]
        public void ChoosingATimerMakesItCurrentAlsoAfterARestart()
        {
            var folder = Device.NewFolder();
            var output = Device.Run(folder, "tap Классический", "show", "tap Табата");
            var picker = output.Substring(output.IndexOf("== SportTypePickerPage =="));
            // The picker lists four timers and an add entry, with the color tag on the current
            // one.
            Assert.StartsWith("== SportTypePickerPage ==\nТип спорта\n[1] Классический бокс {#FF3192B3}\n[2] Любительский бокс\n[3] ММА\n[4] Табата\n[5] Добавить", picker);
            Assert.Contains("[2] Табата ic_down.png", Device.LastScreen(output));

            // A later run in the same folder opens with Tabata and its 8 rounds.
            var screen = Device.LastScreen(Device.Run(folder, "show"));
            Assert.Contains("[2] Табата ic_down.png", screen);
            Assert.Contains("  Подготовка 00:20\n  00:20\n  Раунд 1 / 8\n", screen);
        }

        [Fact]
        public void RotatingSwitchesTheLayoutKeepingTheTimerAndShowsTheSettingsList()
        {
            // Rotating after 2 seconds keeps the countdown at 00:18 and puts it above the phase
            // line.
            var output = Device.Run(Device.NewFolder(), "tap ic_play", "wait 2", "rotate", "show", "tap ic_set", "show", "rotate", "show");
            var screens = Device.Screens(output);
            var landscape = screens.Last(s => s.StartsWith("== MainPage"));
            Assert.Contains("  00:18\n  Подготовка 00:20\n  Раунд 1 / 12\n  [3] ic_exit.png", landscape);
            // The settings page shown before the second rotation includes the timer list with its
            // add entry; the one after it does not.
            var settings = screens.Where(s => s.StartsWith("== SettingPage")).ToArray();
            Assert.Contains("[3] Добавить новый таймер\n[4] Классический бокс {#FFD6D6D6}\n", settings.First());
            Assert.DoesNotContain("Добавить новый таймер", settings.Last());
        }

        [Fact]
        public void VolumeKeysChangeTheMusicStreamWithinItsRange()
        {
            // The first press reads 9/15, so the stream starts at 8: seven presses reach 15, the
            // eighth stays there, fifteen presses down reach 0 and the sixteenth stays there,
            // giving one line per key, 24 in all.
            var output = Device.Run(Device.NewFolder(), Enumerable.Repeat("vol+", 8).Concat(Enumerable.Repeat("vol-", 16)).ToArray());
            var levels = output.Split('\n').Where(l => l.StartsWith("volume ")).ToArray();
            Assert.Equal("volume 9/15", levels[0]);
            Assert.Equal("volume 15/15", levels[7]);
            Assert.Equal("volume 14/15", levels[8]);
            Assert.Equal("volume 0/15", levels[23]);
        }
    }
}
