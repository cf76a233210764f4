using System;
using System.IO;
using UnityEngine;

// Starts the game in the example host. The save and debug files go to CHECKERS_DATA_DIR, by default
// ~/.checkers-example.
string dataPath = Environment.GetEnvironmentVariable("CHECKERS_DATA_DIR")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".checkers-example");
Host.Start(dataPath);
Console.WriteLine("Commands: click NAME | set NAME VALUE | key escape | pointer X Y | call Component.Method [args] | wait SECONDS | show | quit");
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    try { Host.Run(line); }
    catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
}
