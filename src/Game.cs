/*
 * Parses the level parts from JSON into static lists once per process, then runs a round. Play
 * starts recording and timed thumbnails. GameOver stops play, reports the score and achievements,
 * and shows the results after a delay. Awake sets the static instance. running is true only after
 * Play, while time is unscaled and the game isn't over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class Game : BaseClass
{
	public static Game instance;
	private static bool firstTime = true;
	
	public Spawner rowSpawner;
	
	public static List<List<List<int>>> parts = new List<List<List<int>>>();
	public static List<List<List<int>>> partsUse = new List<List<List<int>>>();
	
	public bool started;
	public GameObject swipe;
	public static bool firstRow;
	public Font font;
	public bool gameOver;
	public TextMesh scoreText;
	private int _score;
	public int score
	{
		get
		{
			return _score;
		}
		set
		{
			_score = value;
			scoreText.text = _score.ToString();
		}
	}
	public TextAsset levelsJson;
	public Material speedBeltMaterial;
	
	public bool running
	{
		get
		{
			return started && Time.timeScale == 1 && !gameOver;
		}
	}
	
	public int testPart;
	
	public BaseClass pauseButton;
	public BaseClass hang;
	
	private void Awake()
	{
		// parts is static and survives scene reloads, so parsing again would append duplicate
		// parts.
		if(firstTime)
		{
			QualitySettings.antiAliasing = 0;
			firstTime = false;
			List<object> list = Json.Deserialize(levelsJson.text) as List<object>;
			for(int i = 0; i < list.Count; i++)
			{
				List<object> rows = list[i] as List<object>;
				parts.Add(new List<List<int>>());
				for(int j = 0; j < rows.Count; j++)
				{
					List<object> tiles = rows[j] as List<object>;
					parts[i].Add(new List<int>());
					for(int k = 0; k < tiles.Count; k++)
					{
						// MiniJSON returns whole numbers as boxed long, which must be unboxed as
						// long before narrowing to int.
						parts[i][j].Add((int)((long)(tiles[k])));
					}
				}
			}
			for(int i = 0; i < parts.Count; i++)
			{
				partsUse.Add(parts[i]);
			}
		}
		Application.targetFrameRate = 60;
		instance = this;
	}
	
	
	public void Play()
	{
		// After a game over, Play reloads through MenuManager with autoStart set instead of
		// restarting in place.
		if(gameOver)
		{
			MenuManager.autoStart = true;
			MenuManager.instance.Reload();
		}
		else
		{
			MenuManager.thumbnailPath = null;
			Everyplay.StartRecording();
			StartCoroutine(CoThumbs());
			started = true;

			MenuManager.instance.ShowScreen("Hud");
		}
	}
	
	private IEnumerator CoThumbs()
	{
		yield return new WaitForSeconds(Random.Range(0.5f, 2f));
		// Thumbnails follow at random 1 to 10 second gaps, and running is rechecked after each
		// wait.
		while(running)
		{
			Everyplay.TakeThumbnail();
			yield return new WaitForSeconds(Random.Range(1f, 10f));
		}
	}
	
	public void GameOver()
	{
		Everyplay.TakeThumbnail();
		gameOver = true;
		pauseButton.gc.SetActive(false);
		// WaitForSeconds uses scaled time, so resetting the scale keeps CoGameOver's 0.8 second
		// wait from stalling if the game was paused.
		Time.timeScale = 1f;
		MenuManager.instance.bannerDelay = .5f;
		
		if(score >= 40)
		{
			GiftizBinding.missionComplete();
		}

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayManager.instance.submitScore(MenuManager.instance.droidLeaderboard, score);
			for(int i = 0; i < MenuManager.instance.droidScoreAchievements.Length; i++)
			{
				// A zero-score achievement is reported only when the score is exactly 0; the
				// others are reported once the score reaches their threshold, e.g. threshold 20
				// with score 25.
				if(MenuManager.instance.droidScoreAchievements[i].score == 0)
				{
					if(score == 0)
					{
						GooglePlayManager.instance.reportAchievement(MenuManager.instance.droidScoreAchievements[i].id);
					}
				}
				else
				{
					if(score >= MenuManager.instance.droidScoreAchievements[i].score)
					{
						GooglePlayManager.instance.reportAchievement(MenuManager.instance.droidScoreAchievements[i].id);
					}
				}
			}
		}
		StartCoroutine(CoGameOver());
	}
	
	private IEnumerator CoGameOver()
	{
		yield return new WaitForSeconds(.8f);
		Everyplay.SetMetadata("score", _score);
		Everyplay.StopRecording();
		MenuManager.instance.ShowScreen("Results");
	}
	
	private void OnApplicationPause(bool paused)
	{
		if(paused && running && !gameOver)
		{
			MenuManager.instance.pauseMenu.Show();
		}
	}
	
	private void Update()
	{
		// Scrolls the belt texture 4 widths per second; the % keeps the negative offset in (-1,
		// 0].
		speedBeltMaterial.mainTextureOffset = new Vector2(-Time.time * 4 % 1f, 0f);
	}
}
