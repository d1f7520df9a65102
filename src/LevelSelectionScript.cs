/*
 * Drives the level selection screen. It marks cards open or locked from the LevelsUnlocked
 * preference, records the chosen level in GameConstants and hands over to the robot selection
 * panel. It also switches between the simple and contract level lists. A successful unlock-all
 * purchase raises the stored count to TotalLevels and redraws the cards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour {

	public Transform levelCards;
	private string unlockAllLevels = string.Empty;
	public GameObject unlockAllButton;

	int levelNo;
	public GameObject robotSelection;
	public GameObject simpleLevels;
	public GameObject contractLevels;
	public GameObject tickImage;
	void Awake()
	{		
		unlockLevels();
		// The unlock-all button hides only when the stored count equals TotalLevels exactly.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.TotalLevels) {
			unlockAllButton.SetActive (false);
		}
	}

	void unlockLevels()
	{
		Debug.Log ("my Value" +PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0));
		for (int i = 0; i < levelCards.childCount; i++) {
			// Card index i is open when i is at most the stored count. With LevelsUnlocked 2,
			// cards 0, 1 and 2 hide their first child and the rest show it.
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0)) {
				levelCards.GetChild (i).GetChild (0).gameObject.SetActive (false);
			} else {
				levelCards.GetChild (i).GetChild (0).gameObject.SetActive (true);
			}
		}
	}

	public void backButtonPressed()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene ("Loading");
	}

	public void watchVideoToPlay(int value)
	{
		SoundManager.instance.PlayButtonClickSound ();
		levelNo = value;
	}

	public void startWatchVideoLevel()
	{
		// Uses the level stored by watchVideoToPlay, so that call must come first.
		GameConstants.isWatchVideoLevel = true;
		GameConstants.currentLevel = levelNo;
		robotSelection.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public void unloackAllButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		string id = unlockAllLevels;
		Debug.Log ("Going to Purchase " + id);
	}

	public void PurchaseSuccessful(string id)
	{
		if (id.Equals (unlockAllLevels)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
			unlockAllButton.SetActive (false);
			unlockLevels ();
			Debug.Log ("Unlock All Levels Purchased");
		}
	}

	public void PurchaseFailed(string id)
	{

	}


	public void LockClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}

	public void LevelCardClicked(int levelNumber)
	{
		levelNo = levelNumber;
		SoundManager.instance.PlayButtonClickSound ();
		// With LevelsUnlocked 3, level 3 opens and level 4 does nothing; numbers above TotalLevels
		// open regardless of the stored count.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) >= levelNo || levelNumber > GameConstants.TotalLevels) {
			GameConstants.isWatchVideoLevel = false;
			GameConstants.currentLevel = levelNo;
			robotSelection.SetActive (true);
			this.gameObject.SetActive (false);
		}
	}

	public void ContractsButtonUp()
	{
		SoundManager.instance.PlayButtonClickSound ();
		simpleLevels.SetActive (false);
		contractLevels.SetActive (true);
		tickImage.SetActive (false);
	}

	public void ContractsButtonDown()
	{
		tickImage.SetActive (true);
	}

	public void BackToSimpleLevelsPressed()
	{
		SoundManager.instance.PlayButtonClickSound ();
		simpleLevels.SetActive (true);
		contractLevels.SetActive (false);
	}
}
