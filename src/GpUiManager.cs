using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game play UI: the HUD count, the controls and the objective, pause and level complete dialogues.
/// </summary>
public class GpUiManager : MonoBehaviour {
	public static GpUiManager instance;
	public Text criminalCountPunch;
	public GameObject gameControls;
	public GameObject objectiveDialogue;
	public GameObject pauseDialogue;
	public GameObject levelCompleteDialogue;
	public Button rocketButton;
	public GameObject thirdPersonJoystick;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		RoofTopFireHandler.ShowLevelObjective += ShowObjective;
		PushPerson_RoofTop.ShowLevelObjective += ShowObjective;
		RobotBattleHandler.ShowLevelObjective += ShowObjective;
		ObjectiveDialogueHandler.ShowControls += ShowControls;
		PauseHandler.ShowGameControls += ShowControls;
		LauncherMechanics_Handler.SetRocketButton += SetRocketButton;
	}

	void OnDisable ()
	{
		RoofTopFireHandler.ShowLevelObjective -= ShowObjective;
		PushPerson_RoofTop.ShowLevelObjective -= ShowObjective;
		RobotBattleHandler.ShowLevelObjective -= ShowObjective;
		ObjectiveDialogueHandler.ShowControls -= ShowControls;
		PauseHandler.ShowGameControls -= ShowControls;
		LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;
	}

	/// <summary>
	/// Time stands still while the objective shows; its OK starts it again.
	/// </summary>
	void ShowObjective ()
	{
		gameControls.SetActive (false);
		objectiveDialogue.SetActive (true);
		objectiveDialogue.GetComponent<ObjectiveDialogueHandler> ().SetObjectiveText (LevelHandler.instance.levelModel.objectiveText);
		Time.timeScale = 0;
	}

	void ShowControls (GameObject dialogueReference)
	{
		dialogueReference.SetActive (false);
		gameControls.SetActive (true);
	}

	void SetRocketButton (bool check)
	{
		rocketButton.interactable = check;
	}

	public void PauseClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 0;
		thirdPersonJoystick.GetComponent<InvectorJoystick> ().stopMovement = true;
		gameControls.SetActive (false);
		pauseDialogue.SetActive (true);
	}

	/// <summary>
	/// The unlock only ever raises the stored value, and never above TotalLevels.
	/// </summary>
	public void ShowLevelCompleteDialogue ()
	{
		levelCompleteDialogue.SetActive (true);
		gameControls.SetActive (false);
		int nextLevel = GameConstants.currentLevel + 1;
		if (nextLevel > PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) && nextLevel <= GameConstants.TotalLevels) {
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, nextLevel);
		}
	}
}
