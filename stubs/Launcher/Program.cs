// The device stand-in's launcher: gives the app its private folder, starts MainActivity on the
// device stand-in (stubs/Android, Phone) and takes one command a line from the terminal or a pipe.
// Usage: Launcher [--data FOLDER] [--virtual-clock]
using System;
using System.IO;
using BoxingTimerNew.Droid;
using Stubs;

var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boxingtimer");
var virtualClock = false;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--data" && i + 1 < args.Length)
        folder = args[++i];
    else if (args[i] == "--virtual-clock")
        virtualClock = true;
}
Console.OutputEncoding = System.Text.Encoding.UTF8;
return new Phone(folder, Console.Out, virtualClock).Run<MainActivity>(Console.In);
