using UnityEngine;
using Xunit;

// The engine, the scripts' singletons and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does, with scene Splash built on a fresh engine.
/// </summary>
public class Play {
	public Play ()
	{
		Engine.builder = Scenes.Build;
		Engine.Reset ();
		GameConstants.currentLevel = GameConstants.currentRobot = 0;
		GameConstants.PlayLevel = GameConstants.isWatchVideoLevel = GameConstants.addCoins = false;
		Engine.Load ("Splash");
	}

	protected static void Load (string scene)
	{
		Engine.Load (scene);
		Engine.Frame ();
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static T Get<T> (string name)
	{
		return Find (name).GetComponent<T> ();
	}

	protected static bool Playing (string sound)
	{
		return Get<AudioSource> (sound).isPlaying;
	}
}
