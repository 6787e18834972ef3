using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LoadingTheSceneBootsToHome()
	{
		EngineHost.UsePrefsFile(null);
		Load();
		// Home must appear between 0.7 and 0.8 s after the load.
		EngineHost.Run(.7f);
		Assert.Null(MenuManager.instance.currentScreen);
		EngineHost.Run(.1f);
		Assert.Equal("Home", MenuManager.instance.currentScreen);
		foreach(string line in new[] { "[GooglePlay] connect", "[Billing] load store", "[AdBuddiz] cache ads", "[AdMob] banner admob_banner_unit", "[Facebook] initialised" })
			Assert.True(Said(line), line);
		Assert.Equal(8, Camera.main.orthographicSize, 3);
		Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(80, 80, 0));
		Assert.Equal(corner.x, MyPlayer.instance.btnUp.tc.position.x, 3);
		Assert.Equal(corner.y, MyPlayer.instance.btnUp.tc.position.y, 3);
		// Outside the editor the stub reports Android and Game Center stays hidden; after
		// SetEditor(true) the reload must show it.
		Assert.False(Find("Game Center").activeSelf);
		Assert.Equal("Background", Find("Hills").GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal("+60.0", Find("FPS").GetComponent<TextMesh>().text);
		Assert.Equal(55, Game.parts.Count);
		EngineHost.SetEditor(true);
		Load();
		EngineHost.Run(1);
		Assert.True(Find("Game Center").activeSelf);
		// Still 55 after a second load, so loading again must not add the parts twice; likewise
		// only one MusicManager may exist.
		Assert.Equal(55, Game.parts.Count);
		Assert.Single(EngineHost.objects, g => g.GetComponent<MusicManager>() != null);
		Assert.True(MusicManager.instance.audio.isPlaying);
	}

	[Fact]
	public void LaterLaunchesConnectOnlyWhenRememberedAndSkipAdsOnceRemoved()
	{
		Boot();
		output.GetStringBuilder().Clear();
		Load();
		Assert.True(Said("[GooglePlay] connect"));
		// Turning use_play off and setting removed_ads in the encrypted store must stop the Play
		// connection and every ad network on the next load.
		PlayerPrefs.SetInt("use_play", 0);
		EncryptedPlayerPrefs.SetInt("removed_ads", 1);
		output.GetStringBuilder().Clear();
		Load();
		EngineHost.Run(1);
		Assert.False(Said("[GooglePlay] connect") || Said("[AdBuddiz]") || Said("[AdMob]"));
		Assert.True(MenuManager.adsDisabledReal);
	}

	[Fact]
	public void ResultsShowTheScoreAndKeepTheBest()
	{
		StartRun();
		Finish(12);
		ResultScreen results = ResultScreen.instance;
		Assert.Equal("Results", MenuManager.instance.currentScreen);
		Assert.Equal("12", results.textScore.text);
		// The best shown is the earlier one, 0, while the saved highscore is already 12; a new
		// best makes the score blink.
		Assert.Equal("0", results.textBest.text);
		Assert.True(results.blinkScore.enabled);
		Assert.Equal(12, EncryptedPlayerPrefs.GetInt("highscore"));
		Assert.Equal(MenuManager.thumbnailPath, results.videoMaterial.mainTexture.name);
		Assert.Equal(Color.white, results.videoMaterial.color);
		Assert.Equal(1, MenuManager.totalPlays);

		// Play on the results screen restarts, and the new run begins within 0.35 s, so 0.5 s
		// leaves it running before Finish(5).
		Tap(480, 240);
		EngineHost.Run(.5f);
		Finish(5);
		Assert.Equal("12", ResultScreen.instance.textBest.text);
		Assert.False(ResultScreen.instance.blinkScore.enabled);
		Assert.Equal(12, EncryptedPlayerPrefs.GetInt("highscore"));
		Assert.Equal(2, MenuManager.totalPlays);
	}

	[Fact]
	public void TheRatePromptComesAt20_50_90_140ThenEvery60UntilDeclined()
	{
		StartRun();
		Finish(1);
		Assert.False(Said("[Dialog]"));
		// Each pair is the play count before Show and the show_rate mark after it: prompts at 20,
		// 50, 90 and 140, then every 60; at 199, short of 200, nothing shows and the mark stays
		// 200.
		foreach(int[] plays in new[] { new[] { 20, 50 }, new[] { 50, 90 }, new[] { 90, 140 }, new[] { 140, 200 }, new[] { 199, 200 }, new[] { 200, 260 } })
		{
			MenuManager.totalPlays = plays[0];
			output.GetStringBuilder().Clear();
			ResultScreen.instance.Show();
			Assert.Equal(plays[0] != 199, Said("[Dialog] Support indie games!"));
			Assert.Equal(plays[1], PlayerPrefs.GetInt("show_rate"));
		}
		// Declining stops the prompt for good: even at 400 plays no dialog appears.
		AndroidRateUsPopUp.open.Answer("DECLINED");
		MenuManager.totalPlays = 400;
		output.GetStringBuilder().Clear();
		ResultScreen.instance.Show();
		Assert.False(Said("[Dialog]"));
	}

	[Fact]
	public void AnInterstitialEveryFourthEligibleResult()
	{
		StartRun();
		Finish(1);
		Assert.False(Said("[AdBuddiz] show ad"));
		MenuManager.totalPlays = 5;
		// With five plays and count at 3, the very next Show is an ad, then every fourth one:
		// eight shows give x---x---.
		ResultScreen.count = 3;
		string shown = "";
		for(int i = 0; i < 8; i++)
		{
			output.GetStringBuilder().Clear();
			ResultScreen.instance.Show();
			shown += Said("[AdBuddiz] show ad") ? "x" : "-";
		}
		Assert.Equal("x---x---", shown);

		// Neither the temporary pause nor adsDisabled lets an ad through, though count 3 would
		// otherwise make this Show an ad.
		MenuManager.instance.DisableAdsTemp();
		ResultScreen.count = 3;
		output.GetStringBuilder().Clear();
		ResultScreen.instance.Show();
		MenuManager.adsDisabled = true;
		ResultScreen.instance.Show();
		Assert.False(Said("[AdBuddiz] show ad"));
	}

	[Fact]
	public void FiveFailedThumbnailLoadsTurnReplayIntoError()
	{
		StartRun();
		MyPlayer.instance.Die();
		EngineHost.Run(.5f);
		// With no thumbnail path each load fails; five failures within 0.5 s turn the replay label
		// to ERROR and show the empty texture.
		MenuManager.thumbnailPath = null;
		EngineHost.Run(.5f);
		Assert.Equal(5, Count("[Everyplay] no thumbnail"));
		Assert.Equal("ERROR", ResultScreen.instance.textReplay.text);
		Assert.Same(ResultScreen.instance.videoEmpty, ResultScreen.instance.videoMaterial.mainTexture);
	}

	[Fact]
	public void PlayOnResultsReloadsAndStartsAgain()
	{
		StartRun();
		Finish(3);
		Game old = Game.instance;
		Tap(480, 240);
		// The tap reloads at once, so Game.instance is already new; the run starts between 0.25
		// and 0.35 s later.
		Assert.NotSame(old, Game.instance);
		EngineHost.Run(.25f);
		Assert.False(Game.instance.started);
		EngineHost.Run(.1f);
		Assert.True(Game.instance.started);
		Assert.Equal("Hud", MenuManager.instance.currentScreen);
	}

	[Fact]
	public void PauseResumeAndQuit()
	{
		StartRun();
		EngineHost.Run(.5f);
		Tap(880, 580);
		PauseMenu pause = MenuManager.instance.pauseMenu;
		Assert.True(pause.gc.activeSelf);
		Assert.False(pause.btnPause.activeSelf);
		Assert.True(Time.timeScale < .001f);
		Assert.True(Said("[Everyplay] pause recording"));
		float x = Runner.position.x;
		EngineHost.Run(.5f);
		Assert.Equal(x, Runner.position.x, 2);
		// The animator runs at 1 / timeScale, so the Pause Menu animation keeps normal speed while
		// game time almost stops.
		Assert.Equal(1 / Time.timeScale, pause.anim.speed);
		Assert.Equal(Animator.StringToHash("Pause Menu"), pause.anim.playing);

		Tap(480, 360);
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.gc.activeSelf);
		Assert.True(pause.btnPause.activeSelf);
		Assert.True(Said("[Everyplay] resume recording"));

		// Backgrounding the app opens the pause menu by itself; (480, 240) then quits, restoring
		// timeScale to 1 and returning Home with no run started.
		EngineHost.ApplicationPause(true);
		Assert.True(pause.gc.activeSelf);
		Tap(480, 240);
		Assert.Equal(1, Time.timeScale);
		EngineHost.Run(1);
		Assert.Equal("Home", MenuManager.instance.currentScreen);
		Assert.False(Game.instance.started);
	}

	[Fact]
	public void CheckBoxesMuteMusicAndSounds()
	{
		Boot();
		// (840, 520) opens Settings, where (360, 320) toggles music and (600, 320) toggles sound
		// effects.
		Tap(840, 520);
		MyButton music = Find("MUTE_MUSIC").GetComponent<MyButton>(), sfx = Find("MUTE_SFX").GetComponent<MyButton>();
		Assert.True(music.check.activeSelf && sfx.check.activeSelf);
		Tap(360, 320);
		Tap(600, 320);
		Assert.False(music.check.activeSelf || sfx.check.activeSelf);
		Assert.False(MusicManager.instance.audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("music_muted"));
		Assert.All(SfxManager.instance.list, s => Assert.Equal(0, s.audio.volume));

		// The mute choices survive a reload until both boxes are tapped again.
		Load();
		EngineHost.Run(1);
		Tap(840, 520);
		Assert.All(SfxManager.instance.list, s => Assert.Equal(0, s.audio.volume));
		music = Find("MUTE_MUSIC").GetComponent<MyButton>();
		Assert.False(music.check.activeSelf);
		Tap(360, 320);
		Tap(600, 320);
		Assert.True(MusicManager.instance.audio.isPlaying);
		Assert.All(SfxManager.instance.list, s => Assert.Equal(1, s.audio.volume));
	}

	/// <summary>
	/// Claims every action and records it; returning true must keep PLAY from leaving Home or
	/// playing its click.
	/// </summary>
	class TakeOver : ButtonHandler
	{
		public MyButton.ActionInfo taken;
		public override bool Handle(MyButton.ActionInfo action)
		{
			taken = action;
			return true;
		}
	}

	[Fact]
	public void ButtonsNavigateHoverAndCanBeTakenOver()
	{
		Boot();
		Tap(840, 520);
		Assert.Equal("Settings", MenuManager.instance.currentScreen);
		EngineHost.Key(KeyCode.Escape);
		EngineHost.Frame();
		Assert.Equal("Home", MenuManager.instance.currentScreen);
		Assert.Equal("Settings", MenuManager.instance.prevScreen);

		MyButton play = Find("PLAY").GetComponent<MyButton>();
		// Holding the pointer on PLAY tints it with overColor; dragging off to (700, 320) restores
		// white.
		EngineHost.Press(480, 320);
		EngineHost.Frame();
		Assert.Equal(play.overColor, play.sc.color);
		EngineHost.Press(700, 320);
		EngineHost.Frame();
		Assert.Equal(Color.white, play.sc.color);
		EngineHost.Release();
		EngineHost.Frame();

		TakeOver handler = play.gameObject.AddComponent<TakeOver>();
		play.buttonHandler = handler;
		Tap(480, 320);
		Assert.Equal(MyButton.Actions.PLAY, handler.taken.action);
		Assert.Equal("Home", MenuManager.instance.currentScreen);
		Assert.False(play.click.isPlaying);
	}

	[Fact]
	public void GooglePlayButtons()
	{
		Boot();
		Assert.Equal(1, PlayerPrefs.GetInt("use_play"));
		Tap(120, 120);
		Assert.True(Said("[GooglePlay] showLeaderBoard leaderboard_best_score"));
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		output.GetStringBuilder().Clear();
		Tap(120, 120);
		Assert.True(Said("[GooglePlay] connect") && !Said("showLeaderBoard"));
		Tap(240, 120);
		Assert.True(Said("[GooglePlay] showAchievementsUI"));
	}

	[Fact]
	public void SharingAndStoreLinks()
	{
		StartRun();
		Finish(3);
		Tap(240, 120);
		Assert.True(Said("[Device] open https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&display=popup&caption=I+just+scored+3+in+Long+Neck+%23longneck&link=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.example.longneck&redirect_uri=https://www.facebook.com"));
		Tap(360, 120);
		Assert.True(Said("[Share] twi: I just scored 3 in Long Neck #longneck https://play.google.com/store/apps/details?id=com.example.longneck"));
		// After the tap at (120, 520), the same (360, 120) spot opens the store page instead of
		// sharing.
		Tap(120, 520);
		Tap(360, 120);
		Assert.True(Said("[Device] open https://play.google.com/store/apps/details?id=com.example.longneck"));
		Tap(480, 120);
		Assert.True(Said("more/?platform=android"));
	}

	[Fact]
	public void RemovingAdsNeedsAPaidPurchase()
	{
		Boot();
		// The first purchase is refused as not paid; with paidByTest set it removes ads, and a
		// frame later REMOVE_ADS and RESTORE are hidden.
		Tap(600, 120);
		Assert.True(Said("[Billing] purchase remove_ads: not paid"));
		Assert.False(MenuManager.adsDisabledReal);
		Assert.True(Find("REMOVE_ADS").activeSelf);
		AndroidInAppPurchaseManager.paidByTest = true;
		Tap(600, 120);
		Assert.True(MenuManager.adsDisabledReal);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("removed_ads"));
		EngineHost.Frame();
		Assert.False(Find("REMOVE_ADS").activeSelf || Find("RESTORE").activeSelf);
	}

	[Fact]
	public void TheBannerHidesDuringARunAndShowsAfterItUnlessAdsAreOff()
	{
		StartRun();
		// The banner hides during the run and reappears between 0.4 and 0.6 s after death.
		EngineHost.Run(.5f);
		Assert.True(Said("[AdMob] hide banner"));
		MyPlayer.instance.Die();
		EngineHost.Run(.4f);
		Assert.False(Said("[AdMob] show banner"));
		EngineHost.Run(.2f);
		Assert.True(Said("[AdMob] show banner"));

		StartRun();
		MenuManager.instance.DisableAdsTemp();
		// The stored ads_disabled_temp must parse, in invariant culture, as a date no older than a
		// minute.
		Assert.True(System.DateTime.Parse(EncryptedPlayerPrefs.GetString("ads_disabled_temp"), System.Globalization.CultureInfo.InvariantCulture) > System.DateTime.Now.AddMinutes(-1));
		Assert.True(MenuManager.adsDisabled);
		output.GetStringBuilder().Clear();
		Finish(1);
		Assert.False(Said("[AdMob] show banner"));
	}

	[Fact]
	public void VideoButtonsAndThumbnails()
	{
		Boot();
		Tap(120, 520);
		Assert.True(Said("[Everyplay] show recordings"));
		Force(1);
		Tap(480, 320);
		// Twelve seconds of play give at least two thumbnails, the latest on disk; finishing takes
		// another, which the results material shows.
		EngineHost.Run(12);
		Assert.True(Count("[Everyplay] thumbnail") >= 2);
		string during = MenuManager.thumbnailPath;
		Assert.True(System.IO.File.Exists(during));
		Finish(2);
		Assert.NotEqual(during, MenuManager.thumbnailPath);
		Assert.Equal(MenuManager.thumbnailPath, ResultScreen.instance.videoMaterial.mainTexture.name);
		Tap(720, 360);
		Assert.True(Said("[Everyplay] play last recording"));
	}

	[Fact]
	public void TheGiftButtonFollowsGiftiz()
	{
		Boot();
		MyButton gift = Find("GIFT").GetComponent<MyButton>();
		// The gift sprite follows the Giftiz state: index 0 at start, hidden with its collider
		// when not available, 1 after a mission, and 2 just after a click.
		Assert.Same(gift.giftSprites[0], gift.sc.sprite);
		GiftizBinding.giftizButtonState = GiftizBinding.GiftizButtonState.NotAvailable;
		EngineHost.Frame();
		Assert.False(gift.sc.enabled || gift.bcc2d.enabled);
		GiftizBinding.missionComplete();
		EngineHost.Frame();
		Assert.Same(gift.giftSprites[1], gift.sc.sprite);
		Tap(840, 120);
		Assert.True(Said("[Giftiz] button clicked"));
		EngineHost.Run(.1f);
		Assert.Same(gift.giftSprites[2], gift.sc.sprite);
	}
}
