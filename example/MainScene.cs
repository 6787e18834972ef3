// The Main scene, built in code as the engine would load it: the game's own components with their
// fields wired. All art is blank placeholders. The view spans y = -5.76 to 10.24 (16 units); on the
// 960 x 640 screen a unit is 40 pixels, and the UI hangs from the camera, 40 px a unit from the
// screen's centre (480, 320).
using System;
using System.IO;
using UnityEngine;

public static class MainScene
{
	static string levels;

	public static void Register()
	{
		levels = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levels.json"));
		EngineHost.AddScene("Main", Build);
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static SpriteRenderer Picture(GameObject g)
	{
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = Art(g.name);
		return r;
	}

	static BoxCollider2D Box(GameObject g, float x, float y, float width, float height)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.center = new Vector2(x, y);
		box.size = new Vector2(width, height);
		return box;
	}

	static AudioSource Sound(GameObject g)
	{
		g.AddComponent<Sfx>();
		return g.AddComponent<AudioSource>();
	}

	static TextMesh Text(string name, Transform parent, float x, float y)
	{
		return Make(name, parent, x, y).AddComponent<TextMesh>();
	}

	static MyButton Button(Transform parent, float x, float y, MyButton.Actions action, string parameter = null)
	{
		GameObject g = Make(action + (parameter == null ? "" : " " + parameter), parent, x, y);
		Picture(g);
		Box(g, 0, 0, 2.4f, 2.4f);
		MyButton button = g.AddComponent<MyButton>();
		button.click = Sound(g);
		button.overColor = new Color(.8f, .8f, .8f, 1);
		button.actions = new[] { new MyButton.ActionInfo { action = action, parameter = parameter } };
		return button;
	}

	static T AddScreen<T>(string name, Transform parent) where T : MenuScreen, new()
	{
		GameObject g = Make(name, parent, 0, 0);
		g.AddComponent<Animator>();
		return g.AddComponent<T>();
	}

	static Anchor Anchored(GameObject g, Anchor.Position position, float x, float y)
	{
		Anchor anchor = g.AddComponent<Anchor>();
		anchor.position = position;
		anchor.offset = anchor.offsetTo = new Vector3(x, y, 0);
		return anchor;
	}

	static void Build()
	{
		GameObject camObject = Make("Main Camera", null, 0, 0, -10);
		Camera camera = camObject.AddComponent<Camera>();
		CameraSizer sizer = camObject.AddComponent<CameraSizer>();
		sizer.cameras = new[] { camera };
		sizer.minSizeLandscape = new Vector2(1024, 1600);
		sizer.maxSizeLandscape = new Vector2(2048, 1600);
		sizer.minSizePortrait = new Vector2(1600, 2048);
		sizer.maxSizePortrait = new Vector2(1600, 4096);
		sizer.scale = .01f;
		Cam cam = camObject.AddComponent<Cam>();
		camObject.AddComponent<TakeScreenshot>();
		Transform ui = Make("UI", camObject.transform, 0, 0, 1).transform;

		GameObject music = Make("Music", null, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();
		Make("Sfx", null, 0, 0).AddComponent<SfxManager>();

		// The runner: the head rides length + 2 above the body; the neck has no collider.
		GameObject runner = Make("Runner", null, 0, .12f);
		Picture(runner);
		runner.AddComponent<Rigidbody2D>();
		Box(runner, 0, .5f, .8f, .8f);
		MyPlayer player = runner.AddComponent<MyPlayer>();
		cam.target = player;
		GameObject head = Make("Head", runner.transform, 0, 2);
		Picture(head);
		Box(head, 0, 0, .8f, .8f);
		player.head = head.AddComponent<Head>();
		GameObject neck = Make("Neck", runner.transform, 0, 1);
		Picture(neck);
		player.neck = neck.AddComponent<BaseClass>();
		player.headDead = Art("Head Dead");
		player.xplode = Sound(Make("Explode Sound", runner.transform, 0, 0));
		player.up = Sound(Make("Up Sound", runner.transform, 0, 0));
		player.down = Sound(Make("Down Sound", runner.transform, 0, 0));
		GameObject up = Make("Button Up", ui, 0, 0);
		Picture(up);
		player.btnUp = Anchored(up, Anchor.Position.BOTTOM_LEFT, 80, 80);
		GameObject down = Make("Button Down", ui, 0, 0);
		Picture(down);
		player.btnDown = Anchored(down, Anchor.Position.BOTTOM_RIGHT, -80, 80);

		// Pools: a row is eight lanes 1.28 high from y = 0, a block and a belt in each.
		Spawner missiles = Make("Missiles", null, 0, 0).AddComponent<Spawner>();
		missiles.amount = 10;
		GameObject missileObject = Make("Missile", missiles.transform, 0, 0);
		Picture(missileObject);
		Box(missileObject, .64f, .64f, .8f, .4f);
		Missile missile = missileObject.AddComponent<Missile>();
		missile.sound = Sound(Make("Missile Sound", missileObject.transform, 0, 0));
		missile.particles = Make("Trail", missileObject.transform, 0, 0).AddComponent<ParticleEmitter>();
		GameObject explosion = Make("Explosion", missileObject.transform, .64f, .64f);
		missile.explosion = explosion.AddComponent<ParticleEmitter>();
		explosion.SetActive(false);
		missiles.original = missile;

		Spawner rows = Make("Rows", null, 0, 0).AddComponent<Spawner>();
		rows.amount = 30;
		GameObject rowObject = Make("Row", rows.transform, 0, 0);
		Row row = rowObject.AddComponent<Row>();
		row.blocks = new BaseClass[8];
		row.belts = new BaseClass[8];
		for(int i = 0; i < 8; i++)
		{
			GameObject block = Make("Block " + i, rowObject.transform, 0, i * 1.28f);
			Picture(block);
			Box(block, .64f, .64f, 1.28f, 1.28f);
			row.blocks[i] = block.AddComponent<Block>();
			GameObject belt = Make("Belt " + i, rowObject.transform, 0, i * 1.28f);
			Picture(belt);
			Box(belt, .64f, .2f, 1.28f, .4f);
			row.belts[i] = belt.AddComponent<Belt>();
		}
		row.barLeft = Art("Bar Left");
		row.barMid = Art("Bar Mid");
		row.barRight = Art("Bar Right");
		row.beltLeft = Art("Belt Left");
		row.beltMid = Art("Belt Mid");
		row.beltRight = Art("Belt Right");
		row.missileSpawner = missiles;
		rows.original = row;

		// Scenery.
		GameObject hills = Make("Hills", null, 0, 3, 5);
		Picture(hills);
		hills.AddComponent<Parallax>().scale = new Vector2(.5f, 1);
		ChangeSortingLayer layer = hills.AddComponent<ChangeSortingLayer>();
		layer.layer = "Background";
		layer.order = -10;
		for(int i = 0; i < 2; i++)
		{
			GameObject ground = Make("Ground " + i, null, i * 20, -1);
			Picture(ground);
			ground.AddComponent<RepeatedObject>();
		}
		Make("Game Center", null, 0, 0).AddComponent<PlatformHider>().hideOnDroid = true;
		GameObject go = Make("Go Sound", null, 0, 0);
		PlaySoundAfter after = go.AddComponent<PlaySoundAfter>();
		after.src = Sound(go);
		after.seconds = 1;
		FPS fps = Make("FPS", ui, -11, 7.5f).AddComponent<FPS>();
		fps.text = fps.gameObject.AddComponent<TextMesh>();

		// Menus: each screen is a child of the MenuManager.
		GameObject menus = Make("Menus", ui, 0, 0);
		MenuManager menu = menus.AddComponent<MenuManager>();
		menu.gameName = "Long Neck";
		menu.droidLeaderboard = "leaderboard_best_score";
		menu.droidAppId = "com.example.longneck";
		menu.droidAdMob = "admob_banner_unit";
		menu.droidProducts = new[] { "remove_ads" };
		menu.droidHashtagsTwitter = "#longneck";
		menu.droidHashtagsFacebook = "#longneck";
		menu.droidScoreAchievements = new[]
		{
			new ScoreAchievement { score = 0, id = "achievement_zero" },
			new ScoreAchievement { score = 10, id = "achievement_10" },
			new ScoreAchievement { score = 25, id = "achievement_25" },
			new ScoreAchievement { score = 50, id = "achievement_50" },
		};
		menu.droidShareTexture = new Texture2D(1, 1);

		Transform home = AddScreen<MenuScreen>("Home", menus.transform).transform;
		Button(home, 0, 0, MyButton.Actions.PLAY);
		Button(home, -9, -5, MyButton.Actions.LEADERBOARDS);
		Button(home, -6, -5, MyButton.Actions.ACHIEVEMENTS);
		Button(home, -3, -5, MyButton.Actions.RATE);
		Button(home, 0, -5, MyButton.Actions.MORE_GAMES);
		Button(home, 3, -5, MyButton.Actions.REMOVE_ADS);
		Button(home, 6, -5, MyButton.Actions.RESTORE);
		Button(home, 9, -5, MyButton.Actions.GIFT).giftSprites = new[] { Art("Gift"), Art("Gift Ready"), Art("Gift Done") };
		Button(home, -9, 5, MyButton.Actions.EVERYPLAY_OPEN);
		Button(home, 9, 5, MyButton.Actions.GOTO, "Settings");

		Transform settings = AddScreen<MenuScreen>("Settings", menus.transform).transform;
		foreach(MyButton box in new[] { Button(settings, -3, 0, MyButton.Actions.MUTE_MUSIC), Button(settings, 3, 0, MyButton.Actions.MUTE_SFX) })
		{
			box.isCheckBox = true;
			box.check = Make("Check", box.transform, 0, 0);
			Picture(box.check);
		}
		Button(settings, -9, 5, MyButton.Actions.BACK).useShortcut = true;

		MyButton pause = Button(AddScreen<MenuScreen>("Hud", menus.transform).transform, 0, 0, MyButton.Actions.PAUSE);
		Anchored(pause.gameObject, Anchor.Position.TOP_RIGHT, -80, -60);

		ResultScreen results = AddScreen<ResultScreen>("Results", menus.transform);
		results.textScore = Text("Score", results.transform, 0, 4);
		results.textBest = Text("Best", results.transform, 0, 2.5f);
		results.blinkScore = results.textScore.gameObject.AddComponent<TextBlink>();
		results.blinkBest = results.textBest.gameObject.AddComponent<TextBlink>();
		foreach(TextBlink blink in new[] { results.blinkScore, results.blinkBest })
		{
			blink.text = blink.GetComponent<TextMesh>();
			blink.enabled = false;
		}
		results.videoMaterial = new Material();
		results.videoEmpty = new Texture2D(1, 1);
		MyButton video = Button(results.transform, 6, 1, MyButton.Actions.EVERYPLAY_VIDEO);
		results.textReplay = Text("Replay", video.transform, 0, -2);
		Button(results.transform, 0, -2, MyButton.Actions.PLAY);
		Button(results.transform, -6, -5, MyButton.Actions.SHARE_SCORE_FB);
		Button(results.transform, -3, -5, MyButton.Actions.SHARE_SCORE_TW);
		Button(results.transform, -9, 5, MyButton.Actions.GOTO, "Home");

		GameObject pauseObject = Make("Pause Menu", ui, 0, 0);
		pauseObject.AddComponent<Animator>();
		menu.pauseMenu = pauseObject.AddComponent<PauseMenu>();
		menu.pauseMenu.btnPause = pause.gameObject;
		Button(pauseObject.transform, 0, 1, MyButton.Actions.RESUME);
		Button(pauseObject.transform, 0, -2, MyButton.Actions.QUIT);
		pauseObject.SetActive(false);

		// The game: score in the top centre, the "hang" hint hidden until the first belt.
		Game game = Make("Game", null, 0, 0).AddComponent<Game>();
		game.rowSpawner = rows;
		game.scoreText = Text("Score Text", ui, 0, 7);
		game.levelsJson = new TextAsset(levels);
		game.speedBeltMaterial = new Material();
		game.pauseButton = pause;
		game.font = new Font();
		game.swipe = Make("Swipe", ui, 0, -2);
		GameObject hang = Make("Hang", null, 0, 0);
		Picture(hang);
		game.hang = hang.AddComponent<Speach>();
		hang.SetActive(false);
	}
}
