/*
 * Shows a level objective in a dialog with a sound. The OK button plays a click, sets the time
 * scale back to 1 and passes this dialog to ShowControls subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour {


	public delegate void ShowGamePlayControls(GameObject dialogueReference);
	public static event ShowGamePlayControls ShowControls;

	string objectiveText;
	public Text objectiveTextField;
	void Start () {
		SoundManager.instance.PlayDialogueBoxSound ();
	}
	
	public void SetObjectiveText(string text)
	{
		objectiveText = text;
		objectiveTextField.text = objectiveText;
	}

	public void OkButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		Time.timeScale = 1;
		if (ShowControls != null) {
			ShowControls (this.gameObject);
		}
	}
}
