using System;

// Plays one frame a line of standard input, e.g. "Horizontal=1 Fire1"; an empty line presses nothing.
var scene = new Cosmodrome();
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Frame(line);
}
Console.WriteLine(scene.Report());
