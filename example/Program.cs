using System;

// The game's start: the splash runs into the main menu, then each line of standard input is one
// command (see README.md), followed by one frame. It ends at the end of input or when the game quits.
var host = new Host();
host.RunSplash();
Console.WriteLine("Main menu. Type commands, one a line.");
string line;
while (!host.Quit && (line = Console.ReadLine()) != null)
{
    host.Run(line);
}
