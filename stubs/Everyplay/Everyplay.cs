// Stand-in for the Everyplay video-recording plug-in: prints what the service would do. Thumbnails
// are blank placeholder images written to a temporary folder.
using System;
using System.IO;
using UnityEngine;

public static class Everyplay
{
	public static event Action<bool> ReadyForRecording;
	public static event Action<string> ThumbnailReadyAtFilePath;

	static bool recording;
	static int thumbnails;

	public static bool IsSupported() { return true; }

	public static void StartRecording() { recording = true; Console.WriteLine("[Everyplay] start recording"); }
	public static void StopRecording() { recording = false; Console.WriteLine("[Everyplay] stop recording"); }
	public static void PauseRecording() { Console.WriteLine("[Everyplay] pause recording"); }
	public static void ResumeRecording() { Console.WriteLine("[Everyplay] resume recording"); }
	public static void Show() { Console.WriteLine("[Everyplay] show recordings"); }
	public static void PlayLastRecording() { Console.WriteLine("[Everyplay] play last recording"); }
	public static void SetMetadata(string key, object value) { Console.WriteLine("[Everyplay] metadata " + key + " " + value); }

	public static void TakeThumbnail()
	{
		if(!recording)
			return;
		string folder = Path.Combine(Path.GetTempPath(), "everyplay-thumbnails");
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, "thumbnail" + Environment.ProcessId + "-" + ++thumbnails + ".png");
		File.WriteAllBytes(path, Application.blankPng);
		Console.WriteLine("[Everyplay] thumbnail " + path);
		if(ThumbnailReadyAtFilePath != null)
			ThumbnailReadyAtFilePath(path);
	}

	public static void LoadThumbnailFromFilePath(string path, Action<Texture2D> onLoaded, Action<string> onError)
	{
		if(path != null && File.Exists(path))
			onLoaded(new Texture2D(1, 1) { name = path });
		else
			onError("[Everyplay] no thumbnail at " + (path ?? "(none)"));
	}
}
