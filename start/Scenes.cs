// The host's part: builds the objects of each scene with the game's scripts. Art, meshes and sounds
// are blank placeholders; each object holding a game script is named after the script's class.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Build (string scene)
	{
		if (scene == "Splash") {
			Splash ();
		} else if (scene == "Loading") {
			LoadingHandler loading = Add<LoadingHandler> ("LoadingHandler");
			loading.LoadingLayer = Add<Image> ("LoadingLayer", loading.gameObject);
			loading.alphaDecreaseAmount = 0.1f;
		} else if (scene == "MainMenu") {
			MainMenu ();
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

	static Text Label (string name, GameObject parent, string text = "")
	{
		Text label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	// A button, with the animation that the hero shop's tutorial plays on some of them.
	static GameObject Button (string name, GameObject parent, bool animated = false)
	{
		GameObject button = Add<Button> (name, parent).gameObject;
		if (animated) {
			button.AddComponent<Animation> ();
		}
		return button;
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

	static void MainMenu ()
	{
		MainMenuHandler menu = Add<MainMenuHandler> ("MainMenuHandler");
		Make ("MoreApps", menu.gameObject);
		Make ("RateUs", menu.gameObject);
		menu.settingsDialogue = Make ("SettingsDialogue", null, false);
		menu.storeDialogue = Make ("StoreDialogue", null, false);
		menu.ExitDialogue = Make ("ExitDialogue", null, false);
		menu.rateUsDialogue = Add<RateUsHandler> ("RateUsHandler").gameObject;

		LevelSelectionScript selection = Add<LevelSelectionScript> ("LevelSelectionScript", null, false);
		menu.levelSelection = selection.gameObject;
		selection.simpleLevels = Make ("SimpleLevels", selection.gameObject);
		selection.levelCards = selection.simpleLevels.transform;
		for (int level = 0; level <= GameConstants.TotalLevels; level++) {
			Make ("Lock", Make ("Level" + level, selection.simpleLevels));
		}
		selection.contractLevels = Make ("ContractLevels", selection.gameObject, false);
		Make ("Level" + (GameConstants.TotalLevels + 1), selection.contractLevels);
		selection.unlockAllButton = Button ("UnlockAllButton", selection.gameObject);
		selection.tickImage = Make ("TickImage", selection.gameObject, false);

		RobotSelectionHandler shop = Add<RobotSelectionHandler> ("RobotSelectionHandler", null, false);
		GameObject shopObject = shop.gameObject;
		selection.robotSelection = shopObject;
		shop.levelSelection = selection.gameObject;
		shop.levelSelectionCam = Make ("LevelSelectionCam");
		shop.stamina = Add<Image> ("Stamina", shopObject);
		shop.health = Add<Image> ("Health", shopObject);
		shop.energy = Add<Image> ("Energy", shopObject);
		shop.power = Add<Image> ("Power", shopObject);
		shop.staminaDetails = new float[] { 0.2f, 0.4f, 0.6f, 0.8f, 1 };
		shop.healthDetails = new float[] { 0.3f, 0.4f, 0.5f, 0.7f, 0.9f };
		shop.energyDetails = new float[] { 0.2f, 0.3f, 0.5f, 0.6f, 1 };
		shop.powerDetails = new float[] { 0.1f, 0.3f, 0.5f, 0.8f, 1 };
		shop.costDetails = new int[] { 0, 500, 1000, 1500, 2000 };
		shop.cost = Label ("Cost", shopObject);
		shop.totalCoinsText = Label ("TotalCoins", shopObject);
		shop.robotSprites = new GameObject[5];
		for (int robot = 0; robot < 5; robot++) {
			shop.robotSprites [robot] = Make ("Robot" + robot, shopObject);
		}
		shop.selectButton = Button ("SelectButton", shopObject);
		shop.selectedImage = Make ("SelectedImage", shopObject);
		shop.buyButton = Button ("BuyButton", shopObject, true);
		shop.unloackAllButton = Button ("UnlockAllButton", shopObject);
		shop.rightArrow = Button ("RightArrow", shopObject);
		shop.leftArrow = Button ("LeftArrow", shopObject);
		shop.backButton = Button ("BackButton", shopObject);
		shop.watchVideoButton = Button ("WatchVideoButton", shopObject);
		shop.confirmationDialogue = Make ("ConfirmationDialogue", shopObject, false);
		Label ("Message", shop.confirmationDialogue, "Are you sure you want to buy this hero?");
		shop.yesButton = Button ("YesButton", shop.confirmationDialogue, true);
		shop.noButton = Button ("NoButton", shop.confirmationDialogue);
		shop.purchaseSuccessfulDialogue = Make ("PurchaseSuccessfulDialogue", shopObject, false);
		Label ("Message", shop.purchaseSuccessfulDialogue, "Congrats! Now this hero is yours.");
		shop.okButton = Button ("OkButton", shop.purchaseSuccessfulDialogue, true);
		shop.notEnoughCoinsDialogue = Make ("NotEnoughCoinsDialogue", shopObject, false);
		Label ("Message", shop.notEnoughCoinsDialogue, "Oops! You don't have sufficient coins to buy this super hero.");
	}
}
