// The start: does the engine's part for the game's boot scene on the stand-in host, runs frames
// until GlobalBase has loaded the front end (level 1), and prints what came back.
using System;
using System.Linq;
using UnityEngine;

public static class BootScene
{
	public const int FxClips = 256;

	// The boot scene's objects, as the engine would load them. The clips are blank placeholders.
	public static void Build()
	{
		new GameObject("GlobalBase").AddComponent<GlobalBase>();
		new GameObject("LoadSave").AddComponent<PersistentData>();
		GameObject audio = new GameObject("AudioManager");
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.fxSource = audio.AddComponent<AudioSource>();
		manager.musicSource = audio.AddComponent<AudioSource>();
		AudioManager.FXGroup sfx = new AudioManager.FXGroup { name = "SFX", clip = new AudioClip[FxClips] };
		for (int i = 0; i < FxClips; i++)
		{
			sfx.clip[i] = AudioClip.Create("fx" + i, 22050, 1, 44100, false);
		}
		manager.fx = new[] { sfx };
		new GameObject("LeaderboardManager").AddComponent<LeaderboardManager>();
	}

	public static void Register()
	{
		Host.RegisterScene(0, "Boot", Build);
		Host.RegisterScene(1, "FrontEndLoader", null);
	}
}

public static class Program
{
	public static int Main()
	{
		BootScene.Register();
		Host.LoadScene(0);
		for (int frame = 0; frame < 600 && Application.loadedLevel != 1; frame++)
		{
			Host.Frame();
		}
		GlobalBase GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		Console.WriteLine("bPaid: " + GlobalBase.bPaid);
		Console.WriteLine("LoggedIntoGPGS: " + GB.LoggedIntoGPGS);
		Console.WriteLine("Store items: " + GB.appcount + " (" + string.Join(", ", GB._IAPData.Take(GB.appcount).Select(item => item.Name)) + ")");
		Console.WriteLine("Opponents: " + GB.OpponentNames.Length);
		Console.WriteLine("Loaded level: " + Application.loadedLevel + " " + Application.loadedLevelName);
		return Application.loadedLevel == 1 ? 0 : 1;
	}
}
