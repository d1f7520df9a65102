// The host's part: builds scene Splash, runs frames of 0.02 s and passes typed commands to the scripts.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main ()
	{
		Engine.builder = Scenes.Build;
		Engine.Load ("Splash");
		string line;
		// Reads one command a line until input ends or the game quits. Words split on spaces, so
		// no argument can hold a space.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			} else if (words [0] == "wait") {
				// For example, "wait 1" runs 50 frames of 0.02 s, since Engine.Run steps until it
				// is within half a frame of the time asked.
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else if (words [0] == "key") {
				Engine.keys.Add (Enum.Parse<KeyCode> (words [1]));
				Engine.Frame ();
			} else if (words [0] == "click") {
				Engine.click = (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
				Engine.Frame ();
			} else if (words [0] == "screen") {
				Console.Write (Engine.Screen ());
			} else if (words.Length > 1) {
				// Any other line of two or more words sends a message to the active object of that
				// name, as in "GpUiManager PauseClicked"; the message's method runs even if it is
				// private. A third word becomes an int, else a bool, else a string with its quotes
				// trimmed.
				Engine.Send (words [0], words [1], words.Length > 2 ? Argument (words [2]) : null);
			} else {
				Console.WriteLine ("Unknown command " + line);
			}
		}
	}

	static object Argument (string word)
	{
		if (int.TryParse (word, out int number)) {
			return number;
		}
		if (bool.TryParse (word, out bool flag)) {
			return flag;
		}
		return word.Trim ('"');
	}
}
