// The start: plays the game in this terminal. The save and the log are kept in the folder that
// GAME_DATA_PATH names (by default ~/.local/share/word-jump).
using System;
using System.IO;

string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "word-jump");
var game = new Host.GameHost(dataPath);
Console.Write(game.Start());
string line;
while (!game.Ended && (line = Console.ReadLine()) != null)
    Console.Write(game.Run(line));
