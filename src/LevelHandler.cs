using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelHandler : MonoBehaviour {
	public static LevelHandler instance;
	public LevelModel[] levels;
	public GameObject[] robots;
	public LevelModel levelModel;

	/// <summary>
	/// Shows the chosen level and puts the chosen hero at its start position.
	/// </summary>
	void Awake ()
	{
		instance = this;
		levelModel = levels [GameConstants.currentLevel];
		levelModel.gameObject.SetActive (true);
		GameObject robot = robots [GameConstants.currentRobot];
		robot.transform.position = levelModel.startPosition.position;
		robot.SetActive (true);
	}

	void OnEnable ()
	{
		RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
		PauseHandler.OnRestartPressed += Restart;
	}

	void OnDisable ()
	{
		RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
		PauseHandler.OnRestartPressed -= Restart;
	}

	void SetEnemiesToKill (int count)
	{
		levelModel.enemiesCount = count;
		GpUiManager.instance.criminalCountPunch.text = count.ToString ();
	}

	/// <summary>
	/// Loading opens this level again when PlayLevel is set, else the main menu.
	/// </summary>
	void Restart ()
	{
		SceneManager.LoadScene ("Loading");
	}
}
