/*
 * Plays runs through EngineHost and measures the world they produce: runner speed and camera
 * follow, neck stretching from touches, row pooling and bar layout, scoring, belts, death,
 * achievements and missiles. Most tests begin with StartRun, may call Force, then advance frames
 * or seconds and compare positions in world units, where a row is 1.28 wide.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void PlayStartsTheRunAndTheWorldFollows()
	{
		StartRun();
		Assert.Equal("Hud", MenuManager.instance.currentScreen);
		Assert.True(Said("[Everyplay] start recording"));
		Assert.Null(MenuManager.thumbnailPath);
		float x = Runner.position.x;
		EngineHost.Run(3);
		// Three seconds must carry the runner 18 to 19 units, about 6.2 a second, and leave its
		// speed between 6.1 and 9.
		Assert.InRange(Runner.position.x - x, 18, 19);
		Assert.InRange(MyPlayer.instance.speed, 6.1f, 9);
		Transform cam = Camera.main.transform;
		// The camera leads the runner by 4 units, and the hills sit at half the camera's x.
		Assert.Equal(Runner.position.x + 4, cam.position.x, 3);
		Assert.Equal(cam.position.x * .5f, Find("Hills").transform.position.x, 3);
		Assert.Equal(40, Find("Ground 0").transform.position.x);
	}

	[Fact]
	public void TouchesInTheLowerQuartersStretchAndShrinkTheNeckWithinItsLimits()
	{
		StartRun();
		Force(1);
		MyPlayer player = MyPlayer.instance;
		EngineHost.Press(100, 100);
		EngineHost.Frame();
		Assert.True(player.up.isPlaying);
		Assert.Equal(new Color(179f / 256, 83f / 256, 35f / 256, 1f), player.btnUp.sc.color);
		EngineHost.Run(1.5f);
		// After 1.5 s held in the lower left, the head is 9.9 to 10 above the runner, the limit;
		// pressing there again after release plays no stretch sound.
		Assert.InRange(Head.position.y - Runner.position.y, 9.9f, 10);
		EngineHost.Release();
		EngineHost.Frame();
		Assert.False(player.up.isPlaying);
		EngineHost.Press(100, 100);
		EngineHost.Frame();
		Assert.False(player.up.isPlaying);

		// The lower right shrinks the gap to its lower limit of 2, and a later press in the upper
		// half changes nothing.
		EngineHost.Press(800, 100);
		EngineHost.Frame();
		Assert.True(player.down.isPlaying);
		Assert.False(player.up.isPlaying);
		EngineHost.Run(1.5f);
		Assert.InRange(Head.position.y - Runner.position.y, 1.99f, 2.01f);

		EngineHost.Press(100, 500);
		EngineHost.Run(.5f);
		Assert.InRange(Head.position.y - Runner.position.y, 1.99f, 2.01f);
		Assert.False(player.down.isPlaying);
	}

	[Fact]
	public void RowsComeFromThePoolStartWithPartZeroAndGoBackBehindTheRunner()
	{
		StartRun();
		EngineHost.Run(.3f);
		Assert.Equal(0, MyPlayer.instance.prevRow.part);
		EngineHost.Run(8);
		Spawner spawner = Game.instance.rowSpawner;
		List<GameObject> live = EngineHost.objects.FindAll(g => g.activeInHierarchy && g.GetComponent<Row>() != null);
		// Live and pooled rows together must number 30, and no live row lies more than 6.4 (5.12 +
		// 1.28) behind the runner.
		Assert.Equal(30, live.Count + spawner.list.Count);
		Assert.All(live, g => Assert.True(g.transform.position.x >= Runner.position.x - 5.12f - 1.28f));
		Assert.InRange(MyPlayer.instance.prevRow.part, 1, 54);
	}

	[Fact]
	public void BarEndsGetTheirSpritesALoneBarIsHiddenAndPartsAreFiveOrSixColumnsApart()
	{
		StartRun();
		Force(5, 1, new[] { 3 }, 0, 1, 2, 4);
		EngineHost.Run(4);
		List<Row> rows = new List<Row>();
		for(Row r = MyPlayer.instance.prevRow; r != null && r.gc.activeSelf && rows.Count < 20; r = r.prevRow)
			rows.Insert(0, r);
		int restarts = 0;
		for(int i = 0; i < rows.Count; i++)
		{
			// A row's column is 4 minus its count and one more than the previous row's: count 2
			// then count 1 gives columns 2 and 3; after a count of 0 it must drop to -5 or -6.
			int column = 4 - rows[i].count;
			if(i > 0 && rows[i - 1].count == 0)
			{
				Assert.InRange(column, -6, -5);
				restarts++;
			}
			else if(i > 0)
				Assert.Equal(5 - rows[i - 1].count, column);
			if(column < 0)
				continue;
			// Block 3 shows only in columns 0 to 2, with the left, middle or right bar sprite; the
			// last row's sprite is not checked.
			Assert.Equal(column < 3, rows[i].blocks[3].gc.activeSelf);
			if(column < 3 && i < rows.Count - 1)
				Assert.Same(new[] { rows[i].barLeft, rows[i].barMid, rows[i].barRight }[column], rows[i].blocks[3].sc.sprite);
		}
		Assert.True(restarts > 0);
	}

	[Fact]
	public void OnePointForEveryFourRows()
	{
		Boot();
		Assert.Equal("Home", MenuManager.instance.currentScreen);
		Tap(480, 320);
		Assert.Equal("Hud", MenuManager.instance.currentScreen);
		float x = Runner.position.x;
		EngineHost.Run(3);
		// Rows passed are counted by 1.28-unit cells of the start and end x; 14 rows, for example,
		// give a score of 3.
		int rows = (int)Mathf.Floor(Runner.position.x / 1.28f) - (int)Mathf.Floor(x / 1.28f);
		Assert.True(Game.instance.score > 0);
		Assert.Equal(rows / 4, Game.instance.score);
		Assert.Equal(Game.instance.score.ToString(), Game.instance.scoreText.text);
	}

	[Fact]
	public void AHeadThatMeetsABeltRidesItAndTheBodyHangsBelow()
	{
		StartRun();
		Force(20, 2, new[] { 2 }, Enumerable.Range(0, 20).ToArray());
		EngineHost.Press(100, 100);
		EngineHost.Run(4 / 60f);
		EngineHost.Release();
		EngineHost.Run(1);
		Assert.True(Game.instance.hang.gc.activeSelf);
		EngineHost.Run(2.5f);
		MyPlayer player = MyPlayer.instance;
		Assert.True(player.beltMode);
		// On the belt the head rides at 2.56 + 0.35 = 2.91 with the runner at 0.12; shrinking
		// keeps the head there and lifts the runner to 0.41, 2.5 below.
		Assert.Equal(2.56f + .35f, player.beltY, 3);
		Assert.Equal(.12f, Runner.position.y, 3);

		EngineHost.Press(800, 100);
		EngineHost.Run(.5f);
		Assert.Equal(2.91f, Head.position.y, 2);
		Assert.Equal(2.91f - 2.5f, Runner.position.y, 2);
		Assert.False(Game.instance.hang.gc.activeSelf);

		EngineHost.Press(100, 100);
		EngineHost.Run(1);
		Assert.Equal(.12f, Runner.position.y, 3);
		Assert.False(player.beltMode);
	}

	[Fact]
	public void TouchingABarKillsTheRunnerAndEndsTheGame()
	{
		StartRun();
		Force(2, 1, new[] { 1, 2, 3, 4, 5, 6, 7 }, 0, 1);
		for(int i = 0; i < 600 && !MyPlayer.instance.dead; i++)
			EngineHost.Frame();
		MyPlayer player = MyPlayer.instance;
		Assert.True(player.dead);
		Assert.Same(player.headDead, player.head.sc.sprite);
		Assert.True(player.xplode.isPlaying);
		Assert.False(Game.instance.pauseButton.gc.activeSelf);
		Assert.True(Said("[GooglePlay] submitScore leaderboard_best_score " + Game.instance.score));
		// Results replace the Hud between 0.7 and 0.9 s after death, with the runner tipped to 349
		// to 351 degrees.
		EngineHost.Run(.7f);
		Assert.Equal("Hud", MenuManager.instance.currentScreen);
		EngineHost.Run(.2f);
		Assert.Equal("Results", MenuManager.instance.currentScreen);
		Assert.True(Said("[Everyplay] stop recording"));
		Assert.InRange(Runner.eulerAngles.z, 349, 351);
	}

	[Fact]
	public void AchievementsAndTheGiftizMissionFollowTheScore()
	{
		StartRun();
		// Score 0 earns achievement_zero without Giftiz; 40 earns the 10 and 25 achievements and
		// the Giftiz mission; while disconnected, 39 prints nothing from either.
		Finish(0);
		Assert.True(Said("reportAchievement achievement_zero"));
		Assert.False(Said("[Giftiz]"));

		StartRun();
		output.GetStringBuilder().Clear();
		Finish(40);
		Assert.False(Said("achievement_zero"));
		Assert.True(Said("reportAchievement achievement_10") && Said("reportAchievement achievement_25"));
		Assert.False(Said("achievement_50"));
		Assert.True(Said("[Giftiz] mission complete"));

		StartRun();
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		output.GetStringBuilder().Clear();
		Finish(39);
		Assert.False(Said("[GooglePlay]") || Said("[Giftiz]"));
	}

	[Fact]
	public void MissilesFlyLeftBobbingTrailAndGoBackToThePoolOrExplode()
	{
		StartRun();
		Force(1, 4, new[] { 6 }, 0);
		while(MyPlayer.instance.prevRow == null || MyPlayer.instance.prevRow.missile == null)
			EngineHost.Frame();
		Missile missile = MyPlayer.instance.prevRow.missile;
		float x = missile.tc.position.x;
		Assert.False(missile.particles.emit);
		EngineHost.Run(.15f);
		Assert.True(missile.particles.emit);
		// The test takes 0.15 s as nine 1/60 s frames, so at 5 units a second the missile must be
		// 5 × 9 / 60 = 0.75 further left.
		Assert.Equal(x - 5 * 9 / 60f, missile.tc.position.x, 2);
		for(int i = 0; i < 60; i++, EngineHost.Frame())
			Assert.InRange(missile.tc.position.y, missile.startY - 1.5f, missile.startY + 1.5f);
		for(int i = 0; i < 600 && missile.gc.activeSelf; i++)
			EngineHost.Frame();
		// It leaves play 10.24 to 14 units behind the runner and returns to the pool on the
		// original row's missile spawner.
		Assert.InRange(Runner.position.x - missile.tc.position.x, 10.24f, 14);
		Assert.Contains(missile, ((Row)Game.instance.rowSpawner.original).missileSpawner.list);

		Force(1, 4, new[] { 1 }, 0);
		for(int i = 0; i < 600 && !MyPlayer.instance.dead; i++)
			EngineHost.Frame();
		Assert.True(MyPlayer.instance.dead);
		Assert.True(EngineHost.objects.Exists(g => g.name == "Explosion" && g.activeSelf && g.transform.parent == null));
	}
}
