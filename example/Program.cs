// The start: plays the engine's part. Loads the Lobby, then reads commands from standard input
// (click X Y, touch X Y, wait S) and prints what the screen shows after each.
using System;
using System.IO;
using UnityEngine;

const float Step = 1 / 30f;
if (args.Length > 0)
	UnityEngine.Random.seed = int.Parse(args[0]);
string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CherryPop");
Directory.CreateDirectory(folder);
PlayerPrefs.file = Path.Combine(folder, "PlayerPrefs.txt");
Scenes.Register();
Engine.Load("Lobby");
Engine.Frame(0);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length == 3 && word[0] == "click")
	{
		Engine.Click(float.Parse(word[1]), float.Parse(word[2]));
		Engine.Frame(Step);
	}
	else if (word.Length == 3 && word[0] == "touch")
	{
		Engine.Tap(float.Parse(word[1]), float.Parse(word[2]));
		Engine.Frame(Step);
		Engine.Frame(Step);
	}
	else if (word.Length == 2 && word[0] == "wait")
	{
		for (float waited = 0; waited < float.Parse(word[1]); waited += Step)
			Engine.Frame(Step);
	}
	else
	{
		Console.WriteLine("commands: click X Y | touch X Y | wait S");
		continue;
	}
	Print();
}

static void Print ()
{
	Console.WriteLine("== " + Application.loadedLevelName);
	foreach (string shown in Engine.Show())
		Console.WriteLine(shown);
}
