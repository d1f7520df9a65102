/*
 * Collects the PlayerPrefs key names as static strings, so scripts such as MainMenuHandler and
 * LevelSelectionScript read and write the same keys.
 */
using UnityEngine;

public class MyPlayerPrefs : MonoBehaviour {

	public static string musicValue = "musicValue";
	public static string fxValue = "fxValue";

	/// <summary>
	/// Holds the highest unlocked level number. It is set to 1 on the first menu start and to
	/// TotalLevels after the unlock-all purchase.
	/// </summary>
	public static string LevelsUnlocked = "LevelsUnlocked";
	public static string isRocketLauncherPurchased = "isRocketLauncherPurchased";
	public static string removeAds = "removeAds";
	public static string showTutorial = "showTutorial";
	public static string coins ="coins";
	public static string totalCoinsEarned ="totalCoinsEarned";

	public static string doubleTime = "doubleTime";
	public static string doubleStamina = "doubleStamina";
	public static string doubleHealth = "doubleHealth";

	public static string RobotSelectionFirstTime = "RobotSelectionFirstTime";

	public static string playingForTheFirstTime = "playingForTheFirstTime";

	public static string robot1 = "robot1";
	public static string robot2 = "robot2";
	public static string robot3 = "robot3";
	public static string robot4 = "robot4";

	/// <summary>
	/// Its value is "robot", unlike the other fields, whose values match their names.
	/// </summary>
	public static string prev_robot = "robot";

}
