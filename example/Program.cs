// Starts the game at the splash screen and takes a player's actions, one a line, until the input ends.
using System;

var host = new Host(Console.Out);
Console.WriteLine("commands: click Type.method [argument] | touch diamond|bluediamond|jumper|Death|goal | drag dx dy | wait seconds | show");
for (string line; (line = Console.ReadLine()) != null;)
    host.Do(line);
