/*
 * Checks smaller pieces on their own: the encrypted preferences with their checksum, pooled copies
 * and timed sounds, camera sizing, editor-only screenshots and gizmos, and the Facebook loader.
 * Each test sets what it needs through EngineHost before asserting.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	[Fact]
	public void EncryptedPlayerPrefsReadBackAndRefuseAChangedChecksum()
	{
		EngineHost.UsePrefsFile(null);
		EncryptedPlayerPrefs.SetInt("i", 7);
		EncryptedPlayerPrefs.SetFloat("f", 1.5f);
		EncryptedPlayerPrefs.SetString("s", "text");
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("i", 3));
		Assert.Equal(1.5f, EncryptedPlayerPrefs.GetFloat("f", 3));
		Assert.Equal("text", EncryptedPlayerPrefs.GetString("s", "none"));
		Assert.True(EncryptedPlayerPrefs.HasKey("i"));
		// Overwriting the plain entry i_checksum makes the encrypted value count as missing:
		// GetInt falls back to 3 and HasKey is false.
		PlayerPrefs.SetString("i_checksum", "changed");
		Assert.Equal(3, EncryptedPlayerPrefs.GetInt("i", 3));
		Assert.False(EncryptedPlayerPrefs.HasKey("i"));
		EncryptedPlayerPrefs.DeleteKey("s");
		Assert.False(EncryptedPlayerPrefs.HasKey("s"));
		Assert.Equal("none", EncryptedPlayerPrefs.GetString("s", "none"));
	}

	[Fact]
	public void TheEngineCopiesPoolsAndRunsDelays()
	{
		Boot();
		Row row = Game.instance.rowSpawner.Spawn<Row>();
		Assert.NotSame(Game.instance.rowSpawner.original, row);
		Assert.All(row.blocks, b => Assert.Same(row.tc, b.tc.parent));
		Assert.All(row.belts, b => Assert.Same(row.tc, b.tc.parent));
		Load();
		// The Go sound must start between 0.95 and 1.05 s after the load.
		EngineHost.Run(.95f);
		AudioSource go = Find("Go Sound").GetComponent<AudioSource>();
		Assert.False(go.isPlaying);
		EngineHost.Run(.1f);
		Assert.True(go.isPlaying);
	}

	[Fact]
	public void CamerasFitTheScreenBetweenTheirMinimumAndMaximumSizes()
	{
		Boot();
		Assert.Equal(8, Camera.main.orthographicSize, 3);
		// A portrait 640 x 960 screen raises the orthographic size from 8 to 12.
		EngineHost.SetScreen(640, 960);
		EngineHost.Frame();
		Assert.Equal(12, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void TheEditorTakesScreenshotsAndDrawsGizmos()
	{
		foreach(string file in Directory.GetFiles(".", "screenshot*.png"))
			File.Delete(file);
		// An existing screenshot1.png is left in place, so a 4.5 s editor run must write
		// screenshot2 and screenshot3 but not screenshot4; outside the editor none are written.
		File.WriteAllBytes("screenshot1.png", new byte[0]);
		EngineHost.SetEditor(true);
		Boot();
		Assert.Equal(12, Gizmos.lines.Count);
		Assert.Equal(Color.red, Gizmos.lines[11].Key);
		Force(1);
		Tap(480, 320);
		EngineHost.Run(4.5f);
		Assert.True(File.Exists("screenshot2.png") && File.Exists("screenshot3.png"));
		Assert.False(File.Exists("screenshot4.png"));
		foreach(string file in Directory.GetFiles(".", "screenshot*.png"))
			File.Delete(file);
		EngineHost.SetEditor(false);
		StartRun();
		EngineHost.Run(2.5f);
		Assert.Empty(Directory.GetFiles(".", "screenshot*.png"));
	}

	[Fact]
	public void FacebookInitCompletesThroughTheLoaderAndTheEditorNamesItsPlatform()
	{
		Boot();
		bool done = false;
		FB.Init(() => done = true);
		// The init callback waits for the next frame rather than running inside Init.
		Assert.False(done);
		EngineHost.Frame();
		Assert.True(done);
		Assert.IsType<Facebook.IOSFacebook>(FB.facebook);
		Assert.Equal("editor", new UnityEngine.Advertisements.DeviceInfoEditor().name());
	}
}
