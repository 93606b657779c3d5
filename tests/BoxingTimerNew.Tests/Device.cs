using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BoxingTimerNew.Tests
{
    /// <summary>
    /// Starts the program as the README's start command does (the launcher, MainActivity on the
    /// device stand-in), with the device's own clock, types the commands and returns what the
    /// device showed.
    /// </summary>
    internal static class Device
    {
        public static string NewFolder() => Directory.CreateTempSubdirectory("boxingtimer").FullName;

        public static string Run(string folder, params string[] commands) => RunIn(null, folder, commands);

        /// <summary>
        /// As Run, on a device set to a language (LANG, e.g. "sr_Latn_RS.UTF-8").
        /// </summary>
        public static string RunIn(string language, string folder, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            if (language != null)
                start.Environment["LANG"] = language;
            foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "Launcher.dll"), "--data", folder, "--virtual-clock" })
                start.ArgumentList.Add(arg);
            using var process = Process.Start(start);
            var error = process.StandardError.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0 && error.Result.Length == 0, output + error.Result);
            return output;
        }

        /// <summary>
        /// The last screen shown, with what the device printed after it.
        /// </summary>
        public static string LastScreen(string output) => output.Substring(output.LastIndexOf("\n== ", StringComparison.Ordinal) + 1);

        /// <summary>
        /// Each screen shown, with what the device printed after it.
        /// </summary>
        public static string[] Screens(string output) => output.Split("\n== ").Skip(1).Select(s => "== " + s).ToArray();
    }
}
