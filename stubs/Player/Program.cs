// Stand-in for the Unity player: the program's start. It sets the PlayerPrefs file and the data
// folder, boots scene 0 and reads a player's commands from standard input, one a line:
//   tap <object path or name> | type <text> | touch <x> <y> | release | key <KeyCode> | wait <seconds> | look [path] | prefs | quit
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "player.prefs";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
                prefs = args[i + 1];
            else if (args[i] == "--seed")
                UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            else if (args[i] == "--server")
                TPCommonManager.s_loginBaseUrl = NetManager.OnGetInstances().loginBaseUrl = args[i + 1];
        }
        prefs = Path.GetFullPath(prefs);
        PlayerPrefs.path = prefs;
        Application.persistentDataPath = Path.GetDirectoryName(prefs);

        Host host = new Host(Console.WriteLine);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line.Trim());
            if (!host.Execute(line))
                return 0;
        }
        host.Quit();
        return 0;
    }
}
