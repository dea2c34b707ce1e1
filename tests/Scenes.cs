// Builds the scenes the tests need on the stand-in host, the way the engine would load them.
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scenes
{
	[DllImport("Engine")]
	public static extern int ENGINE_GetAudioSampleLength(int index);

	// A fresh game booted into the front end; returns its GlobalBase.
	public static GlobalBase Boot()
	{
		Host.Reset();
		return Reboot();
	}

	// Starts the game again with what it saved.
	public static GlobalBase Reboot()
	{
		Host.Restart();
		BootScene.Register();
		Host.LoadScene(0);
		Host.Run(1.1f);
		return GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Host.Frame();
			System.Threading.Thread.Sleep(2);
		}
	}
}
