// Plays the game from standard input: builds the scenes, starts scene 0, then runs each command line until input ends or the game quits.
using System;
using UnityEngine;

Scenes.Register();
EngineHost.LoadScene(0);
var host = new Host();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    var output = host.Execute(line);
    if (output.Length > 0) Console.WriteLine(output);
}
