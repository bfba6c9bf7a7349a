// The example program: plays the Unity host for the menu scripts. Options set the data folder and
// the build rules; commands come from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".menus-example");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
			else if (args[i] == "--platform") Scenes._platform = Enum.Parse<SvcBuildRules.EPlatform>(args[i + 1]);
			else if (args[i] == "--editor") Scenes._editor = Enum.Parse<SvcBuildRules.EIsLvlEdt>(args[i + 1]);
			else { Console.Error.WriteLine("usage: example [--data DIR] [--platform iOs|iOs_HD|Android|Android_HD|PC|Mac] [--editor Present|None|Greyed]"); return 2; }
		}
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("Data folder: " + Application.persistentDataPath);

		Scenes.Register();
		EngineHost.SceneLoaded += name => Console.WriteLine("Scene loaded: " + name);
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
		return 0;
	}
}
