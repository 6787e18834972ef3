/*
 * Base for the game tests. The constructor sends console output into a StringWriter that Said and
 * Count search. Boot resets static state and loads the Main scene, StartRun then taps the screen
 * centre, and Force appends a custom part and plays it. Dispose restores what the tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (first-launch flags, counters): the tests run one at a time, each
// from a freshly loaded Main scene with cleared PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected StringWriter output = new StringWriter();

	static GameTest()
	{
		MainScene.Register();
	}

	protected GameTest()
	{
		Console.SetOut(output);
	}

	public void Dispose()
	{
		// Keeps the first 55 parts and drops any that Force appended after them.
		Game.parts.RemoveRange(55, Game.parts.Count - 55);
		EngineHost.SetEditor(false);
		EngineHost.SetScreen(960, 640);
		AndroidInAppPurchaseManager.paidByTest = false;
	}

	protected static void Load()
	{
		MenuManager.firstTime = true;
		EngineHost.Release();
		EngineHost.LoadScene("Main");
	}

	protected static void Boot()
	{
		EngineHost.UsePrefsFile(null);
		EngineHost.Seed(3);
		Time.timeScale = 1;
		MenuManager.totalPlays = 0;
		ResultScreen.count = 3;
		GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.NoAction;
		Load();
		EngineHost.Run(1);
	}

	protected static void Tap(float x, float y)
	{
		EngineHost.Press(x, y);
		EngineHost.Frame();
		// One frame with the press held and one after the release, so the game sees both the touch
		// and its end.
		EngineHost.Release();
		EngineHost.Frame();
	}

	protected static void StartRun()
	{
		Boot();
		// 480, 320 is the centre of the 960 x 640 screen that Dispose restores.
		Tap(480, 320);
	}

	protected static void Finish(int score)
	{
		Game.instance.score = score;
		MyPlayer.instance.Die();
		EngineHost.Run(1);
	}

	// A part of the given length with the tile at each of the lanes and columns, played from now on.
	protected static void Force(int columns, int tile = 0, int[] lanes = null, params int[] cols)
	{
		List<List<int>> part = new List<List<int>>();
		// Each of the eight lanes starts as zeros, and a cell gets tile only where its lane is in
		// lanes and its column is in cols. So Force(4, 2, new[] { 1 }, 0, 3) makes lane 1 read 2 0
		// 0 2. lanes may be null only when cols is empty.
		for(int lane = 0; lane < 8; lane++)
		{
			part.Add(new List<int>(new int[columns]));
			foreach(int col in cols)
			{
				if(Array.IndexOf(lanes, lane) >= 0)
					part[lane][col] = tile;
			}
		}
		Game.parts.Add(part);
		Game.instance.testPart = Game.parts.Count - 1;
	}

	protected static GameObject Find(string name)
	{
		return EngineHost.objects.Find(g => g.name == name && g.activeInHierarchy) ?? EngineHost.objects.Find(g => g.name == name);
	}

	protected static Transform Runner { get { return MyPlayer.instance.tc; } }
	protected static Transform Head { get { return MyPlayer.instance.head.tc; } }

	protected bool Said(string text)
	{
		return output.ToString().Contains(text);
	}

	protected int Count(string text)
	{
		// Split gives one more piece than there are matches: "ab ab" split on "ab" gives three
		// pieces, so Count returns 2.
		return output.ToString().Split(text).Length - 1;
	}
}
