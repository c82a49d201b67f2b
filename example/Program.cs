/*
 * Starts the game. On empty input it runs to the home screen, prints the screen and quits.
 * Otherwise it executes each input line as a command until quit.
 */
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        bool isDebug = Array.IndexOf(args, "--debug") >= 0;
        GameHost host = new GameHost();
        host.Start(null, isDebug);

        string line = Console.In.ReadLine();
        if (line == null)
        {
            if (!host.RunUntilHome())
            {
                Console.WriteLine("the home screen did not come up");
            }
            host.Wait(2f);
            host.Show();
            host.Quit();
            return 0;
        }
        // Stops at the end of input or at the quit command.
        while (line != null)
        {
            if (!host.Execute(line))
            {
                return 0;
            }
            line = Console.In.ReadLine();
        }
        host.Quit();
        return 0;
    }
}
