using System;

// Starts the app (save folder: GAME_SAVE_DIR or ./save) and runs each line of standard input as a
// host command until quit or the end of input.
GameHost host = new GameHost(null, Console.Out);
string line;
while ((line = Console.ReadLine()) != null && host.Execute(line))
{
}
