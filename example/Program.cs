// Starts the game on the engine stand-in and plays the device's touch screen from standard input,
// one command a line: wait SECONDS, touch X Y, release, tap X Y, key NAME, pause, resume,
// dialog BUTTON; # starts a comment. --editor runs the stand-in as the editor.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static string screen;
	static int score;
	static bool dead;

	public static void Main(string[] args)
	{
		EngineHost.SetEditor(Array.IndexOf(args, "--editor") >= 0);
		EngineHost.SetScreen(960, 640);
		EngineHost.UsePrefsFile("playerprefs.txt");
		MainScene.Register();
		EngineHost.LoadScene("Main");
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			switch(words[0])
			{
				case "wait":
					for(int i = 0; i < Math.Round(Number(words[1]) / EngineHost.frameTime); i++)
						Step();
					break;
				case "touch":
					EngineHost.Press(Number(words[1]), Number(words[2]));
					break;
				case "release":
					EngineHost.Release();
					break;
				case "tap":
					EngineHost.Press(Number(words[1]), Number(words[2]));
					Step();
					EngineHost.Release();
					Step();
					break;
				case "key":
					EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Step();
					break;
				case "pause":
				case "resume":
					EngineHost.ApplicationPause(words[0] == "pause");
					break;
				case "dialog":
					if(AndroidRateUsPopUp.open != null)
						AndroidRateUsPopUp.open.Answer(words[1]);
					break;
				default:
					Console.WriteLine("? " + line);
					break;
			}
		}
		EngineHost.Quit();
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// One frame, then a line for each change of screen, score or life.
	static void Step()
	{
		EngineHost.Frame();
		if(MenuManager.instance.currentScreen != screen)
			Console.WriteLine("== screen: " + (screen = MenuManager.instance.currentScreen));
		if(Game.instance.score != score)
			Console.WriteLine("== score: " + (score = Game.instance.score));
		if(MyPlayer.instance.dead != dead && (dead = MyPlayer.instance.dead))
			Console.WriteLine("== the runner died at x = " + MyPlayer.instance.tc.position.x.ToString("0.00", CultureInfo.InvariantCulture));
	}
}
