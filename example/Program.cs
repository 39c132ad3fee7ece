using System;
using UnityEngine;

// The host's part: builds the scenes, runs the frames and feeds the commands read from stdin.
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Scenes.Start();
        Commands commands = new Commands();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!commands.Execute(line))
            {
                break;
            }
        }
        return 0;
    }
}
