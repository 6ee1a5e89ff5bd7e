using System;
using UnityEngine;

// The start: the game begins in Splash; each line of standard input is a command (README.md).
Scenes.Register();
Engine.LoadScene("Splash");
Engine.Frame();
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Commands.Run(line);
}
if (!Engine.HasQuit)
{
    Application.Quit();
    Engine.Frame();
}
