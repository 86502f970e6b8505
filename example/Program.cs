// Starts the game in TitleScene, or in the scene named as the first argument, and runs the
// commands typed on standard input, one a line.
using System;

Console.WriteLine($"deltaTime {Game.DeltaTime}");
var game = new Game(args.Length > 0 ? args[0] : "TitleScene");
string line;
while ((line = Console.ReadLine()) != null)
    game.Execute(line);
