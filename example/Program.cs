// The start: dotnet run --project example -- [--device android|iphone|other] [--save DIR] menu|game [click ...]
// Opens the scene, runs a second of frames and prints the screen, then does the same after each click.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        var words = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--device" && i + 1 < args.Length)
                Application.platform = args[++i] == "android" ? RuntimePlatform.Android
                    : args[i] == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
            else if (args[i] == "--save" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
            else words.Add(args[i]);
        }
        if (words.Count == 0 || (words[0] != "menu" && words[0] != "game"))
        {
            Console.Error.WriteLine("usage: example [--device android|iphone|other] [--save DIR] menu|game [Handler | AudioSlide=0.4 ...]");
            return 2;
        }
        if (words[0] == "menu") Scenes.Menu(); else Scenes.Game();
        Console.WriteLine("device: " + Application.platform + ", save: " + Application.persistentDataPath);
        Host.Run(1f);
        Scenes.Print();
        foreach (string click in words.GetRange(1, words.Count - 1))
        {
            Scenes.Click(click);
            Host.Run(1f);
            Scenes.Print();
        }
        return 0;
    }
}
