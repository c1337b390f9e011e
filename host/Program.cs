// The console host: boots the game and forwards the player's input lines from standard input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            if (!string.IsNullOrEmpty(data))
                Application.persistentDataPath = data;
            Scenes.Register();
            Scenes.BuildBoot();
            string line;
            while ((line = Console.ReadLine()) != null)
                Commands.Run(line);
        }
    }
}
