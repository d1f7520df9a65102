/// <summary>
/// State handed from scene to scene. Simple levels are 0 to TotalLevels; the levels above it are
/// contracts.
/// </summary>
public class GameConstants {
	public static int TotalLevels = 4;
	public static int currentLevel;
	public static int currentRobot;
	public static bool PlayLevel;
	public static bool isWatchVideoLevel;
	public static bool addCoins;
}
