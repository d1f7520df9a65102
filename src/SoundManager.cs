/*
 * Keeps the game's audio sources on one object that Awake keeps alive across scene loads, and
 * points the static instance at whichever copy woke last. The click, dialogue and blast sounds
 * restart on each call. The Set methods all go through SetSound, which stops the sound on false
 * and starts it on true only when it is not already playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	public AudioSource buttonClick;
	public AudioSource dialogueBox;
	public AudioSource blast;
	public AudioSource mainMenuMusic;
	public AudioSource selectionScreenMusic;
	public AudioSource rocketFired;
	public AudioSource miniGunFired;
	public AudioSource cutScene3;

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void PlayButtonClickSound ()
	{
		buttonClick.Play ();
	}

	public void PlayDialogueBoxSound ()
	{
		dialogueBox.Play ();
	}

	public void PlayBlastSound ()
	{
		blast.Play ();
	}

	public void SetMainMenuMusic (bool play)
	{
		SetSound (mainMenuMusic, play);
	}

	public void SetSelectionScreenMusic (bool play)
	{
		SetSound (selectionScreenMusic, play);
	}

	public void SetRocketFiredSound (bool play)
	{
		SetSound (rocketFired, play);
	}

	public void SetMiniGunFiredSound (bool play)
	{
		SetSound (miniGunFired, play);
	}

	public void SetCutScene3 (bool play)
	{
		SetSound (cutScene3, play);
	}

	/// <summary>
	/// Some callers ask every frame, so a sound already playing is left to go on.
	/// </summary>
	void SetSound (AudioSource sound, bool play)
	{
		if (!play) {
			sound.Stop ();
		} else if (!sound.isPlaying) {
			sound.Play ();
		}
	}
}
