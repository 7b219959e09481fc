/*
 * Starts the game as Unity would: loads the start menu, then runs frames from typed input, one
 * line at a time, and prints a status line after each. See README.md for the input.
 */
using System;

public static class Program
{
    public static void Main()
    {
        GameHost.Load(0);
        Console.WriteLine(GameHost.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            GameHost.Run(line);
            Console.WriteLine(GameHost.Status());
        }
    }
}
