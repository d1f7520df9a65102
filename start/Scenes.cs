// The host's part: builds the objects of each scene with the game's scripts. Art, meshes and sounds
// are blank placeholders; each object holding a game script is named after the script's class.
using UnityEngine;

public static class Scenes {
	public static void Build (string scene)
	{
		if (scene == "Splash") {
			Splash ();
		} else {
			Debug.Log ("Unknown scene " + scene);
		}
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var gameObject = new GameObject (name) { activeSelf = active };
		if (parent != null) {
			gameObject.transform.SetParent (parent.transform);
		}
		return gameObject;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	static AudioSource Sound (string name, GameObject parent, bool loop = false)
	{
		AudioSource sound = Add<AudioSource> (name, parent);
		sound.loop = loop;
		return sound;
	}

	static void Splash ()
	{
		Add<Ads_Manager> ("Ads_Manager");
		SoundManager sounds = Add<SoundManager> ("SoundManager");
		GameObject soundObject = sounds.gameObject;
		sounds.buttonClick = Sound ("ButtonClick", soundObject);
		sounds.dialogueBox = Sound ("DialogueBox", soundObject);
		sounds.blast = Sound ("Blast", soundObject);
		sounds.mainMenuMusic = Sound ("MainMenuMusic", soundObject, true);
		sounds.selectionScreenMusic = Sound ("SelectionScreenMusic", soundObject, true);
		sounds.rocketFired = Sound ("RocketFired", soundObject);
		sounds.miniGunFired = Sound ("MiniGunFired", soundObject, true);
		sounds.cutScene3 = Sound ("CutScene3", soundObject, true);
		Add<SplashScript> ("SplashScript");
	}
}
