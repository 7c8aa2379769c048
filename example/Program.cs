// Does the Unity engine's part for the scripts in src/ and no more (see Scene.cs): reads one
// command a line from standard input, runs a frame after each and prints what changed.
using System;

var scene = new Scene();
Console.WriteLine(scene.SignalsLine());

string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length > 0)
    {
        Console.WriteLine("> " + line.Trim());
        Console.Write(scene.Run(line));
    }
}
