// The host's part: builds the objects of each scene with the game's scripts. Art, meshes and sounds
// are blank placeholders; each object holding a game script is named after the script's class.
using Invector.vActionCamera;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

public static class Scenes {
	/// <summary>
	/// Engine.Load calls this with its building flag set, so the scripts added here get no Awake or
	/// OnEnable until the whole scene exists. An unknown name builds nothing and only logs.
	/// </summary>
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
		} else if (scene == "GamePlay") {
			GamePlay ();
		} else {
			Debug.Log ("Unknown scene " + scene);
		}
	}

	/// <summary>
	/// Setting activeSelf in the initializer skips SetActive, so no Refresh runs here. With a
	/// parent, the local position is zeroed after SetParent, which had kept the world position, so
	/// a child starts exactly at its parent's position.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var gameObject = new GameObject (name) { activeSelf = active };
		if (parent != null) {
			gameObject.transform.SetParent (parent.transform);
			gameObject.transform.localPosition = Vector3.zero;
		}
		return gameObject;
	}

	/// <summary>
	/// Each object made here holds only its Transform and this one component. T needs a
	/// parameterless constructor, because AddComponent builds it with new.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// The position is set after parenting, so x, y and z are world coordinates. Transform.position
	/// takes the parent's offset out into localPosition.
	/// </summary>
	static GameObject Place (string name, GameObject parent, float x, float y, float z, bool active = true)
	{
		GameObject gameObject = Make (name, parent, active);
		gameObject.transform.position = new Vector3 (x, y, z);
		return gameObject;
	}

	/// <summary>
	/// The box is axis-aligned around the object's position. A trigger box only raises
	/// OnTriggerEnter, and Physics.Linecast passes over it.
	/// </summary>
	static void Box (GameObject gameObject, Vector3 size, bool isTrigger = false)
	{
		BoxCollider box = gameObject.AddComponent<BoxCollider> ();
		box.size = size;
		box.isTrigger = isTrigger;
	}

	/// <summary>
	/// Every enemy stands at y 1 and z 10 inside a solid 1 by 2 by 1 box, so a linecast stops on
	/// it. It carries CharacterDamage with the default 100 hit points and 5 per bullet.
	/// </summary>
	static GameObject Enemy (string name, GameObject parent, float x, bool active = true)
	{
		GameObject enemy = Place (name, parent, x, 1, 10, active);
		enemy.tag = "Enemy";
		Box (enemy, new Vector3 (1, 2, 1));
		enemy.AddComponent<CharacterDamage> ();
		return enemy;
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

	/// <summary>
	/// A looping source reports playing until it is stopped. The others stop counting as playing
	/// after the 1 s clip length, which decides whether SoundManager.SetSound starts them again.
	/// </summary>
	static AudioSource Sound (string name, GameObject parent, bool loop = false)
	{
		AudioSource sound = Add<AudioSource> (name, parent);
		sound.loop = loop;
		return sound;
	}

	static void Splash ()
	{
		// The roots wake in the order they were made: Ads_Manager, then SoundManager, then
		// SplashScript. So SoundManager.instance is already set when SplashScript's Awake runs.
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
		// The three dialogues start inactive, so their scripts wake only when they are first
		// shown.
		menu.settingsDialogue = Make ("SettingsDialogue", null, false);
		menu.storeDialogue = Make ("StoreDialogue", null, false);
		menu.ExitDialogue = Make ("ExitDialogue", null, false);
		menu.rateUsDialogue = Add<RateUsHandler> ("RateUsHandler").gameObject;

		// Level selection starts hidden, and its children's scripts wait for it to be switched on.
		LevelSelectionScript selection = Add<LevelSelectionScript> ("LevelSelectionScript", null, false);
		menu.levelSelection = selection.gameObject;
		selection.simpleLevels = Make ("SimpleLevels", selection.gameObject);
		selection.levelCards = selection.simpleLevels.transform;
		// There is one card per simple level, from 0 to TotalLevels inclusive: with TotalLevels 4
		// that is Level0 to Level4, each with a Lock child.
		for (int level = 0; level <= GameConstants.TotalLevels; level++) {
			Make ("Lock", Make ("Level" + level, selection.simpleLevels));
		}
		selection.contractLevels = Make ("ContractLevels", selection.gameObject, false);
		// The only contract card takes the first number past the simple levels, Level5 when
		// TotalLevels is 4.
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
		// These five-entry arrays line up index for index with the five robot sprites below. They
		// hold stats as fractions up to 1 and costs in coins, and the first hero costs 0.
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
		// The three shop dialogues start hidden. Each message label is a child, so it shows and
		// hides with its dialogue.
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

	static void GamePlay ()
	{
		GpUiManager ui = Add<GpUiManager> ("GpUiManager");
		ui.criminalCountPunch = Label ("CriminalCount", ui.gameObject);
		ui.gameControls = Make ("GameControls", ui.gameObject);
		// The rocket button and joystick sit under GameControls, which ShowObjective, PauseClicked
		// and the level complete dialogue hide as one group.
		ui.rocketButton = Button ("RocketButton", ui.gameControls).GetComponent<Button> ();
		ui.thirdPersonJoystick = Add<InvectorJoystick> ("InvectorJoystick", ui.gameControls).gameObject;
		// The objective and pause handlers start inactive, so they wake only when GpUiManager
		// first shows them.
		ObjectiveDialogueHandler objective = Add<ObjectiveDialogueHandler> ("ObjectiveDialogueHandler", ui.gameObject, false);
		objective.objectiveTextField = Label ("ObjectiveText", objective.gameObject);
		ui.objectiveDialogue = objective.gameObject;
		PauseHandler pause = Add<PauseHandler> ("PauseHandler", ui.gameObject, false);
		pause.thirdPersonJoystick = ui.thirdPersonJoystick;
		ui.pauseDialogue = pause.gameObject;
		ui.levelCompleteDialogue = Make ("LevelCompleteDialogue", ui.gameObject, false);

		LauncherMechanics_Handler launcher = Add<LauncherMechanics_Handler> ("LauncherMechanics_Handler");
		// The spawn point is at world (5, 1, 0), so a rocket flying along z stays on Enemy2's x of
		// 5.
		launcher.rocketSpawn_Point = Place ("RocketSpawnPoint", launcher.gameObject, 5, 1, 0);
		// The rocket is an inactive template, tagged Rocket, with a solid half-unit box and a
		// velocity of 20 along z. Instantiate keeps that velocity, because Component.CopyTo clones
		// the Rigidbody member by member.
		launcher.rocket = Make ("Rocket", launcher.gameObject, false);
		launcher.rocket.tag = "Rocket";
		Box (launcher.rocket, new Vector3 (0.5f, 0.5f, 0.5f));
		launcher.rocket.AddComponent<MeshRenderer> ();
		launcher.rocket.AddComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 20);

		// LevelHandler is made after GpUiManager and the launcher, so its Awake runs after theirs.
		// Its Awake sets instance before activating the level, so the level's scripts wake with
		// LevelHandler.instance already set.
		LevelHandler handler = Add<LevelHandler> ("LevelHandler");
		GameObject handlerObject = handler.gameObject;
		// All five robots start hidden; LevelHandler.Awake places and shows only the one at
		// currentRobot.
		handler.robots = new GameObject[5];
		for (int robot = 0; robot < 5; robot++) {
			handler.robots [robot] = Make ("Robot" + robot, handlerObject, false);
		}
		// GameConstants.currentLevel indexes this array, so the order is the level order: 0
		// rooftop rescue, 1 fighting, 2 push person, 3 robot battle. Entries 4 and 5 are bare
		// levels with only an objective, and 5 is TotalLevels + 1, the contract card's level.
		handler.levels = new LevelModel[] {
			RoofTopLevel (handlerObject),
			FightingLevel (handlerObject, ui),
			PushPersonLevel (handlerObject),
			RobotBattleLevel (handlerObject),
			Level (handlerObject, "Reach the roof."),
			Level (handlerObject, "Take the contract.")
		};
	}

	/// <summary>
	/// Each level starts inactive, with its objective text and a start position 5 units back along
	/// z, where LevelHandler puts the chosen robot.
	/// </summary>
	static LevelModel Level (GameObject parent, string objectiveText)
	{
		LevelModel level = Add<LevelModel> ("LevelModel", parent, false);
		level.objectiveText = objectiveText;
		level.startPosition = Place ("StartPosition", level.gameObject, 0, 0, -5).transform;
		return level;
	}

	// The minigun's line meets Enemy1, with a wall behind it; the rocket flies into Enemy2's area.
	static LevelModel FightingLevel (GameObject parent, GpUiManager ui)
	{
		LevelModel level = Level (parent, "Destroy the two robots.");
		GameObject levelObject = level.gameObject;
		level.isFightingLevel = true;
		// The two enemies to kill are Enemy1 and Enemy2, as the objective says.
		level.enemiesCount = 2;
		Enemy ("Enemy1", levelObject, 0);
		Box (Place ("Wall", levelObject, 0, 1, 15), new Vector3 (10, 10, 1));
		// The 3-unit trigger is a child of Enemy2, so it sits on Enemy2's position and overlaps
		// Enemy2's own box. The first frame therefore already raises OnTriggerEnter with that box;
		// after that it fires once for each other box that starts to overlap it, such as the
		// rocket.
		RocketDamage_AreaHandler area = Add<RocketDamage_AreaHandler> ("RocketDamage_AreaHandler", Enemy ("Enemy2", levelObject, 5));
		area.isEnemy = true;
		Box (area.gameObject, new Vector3 (3, 3, 3), true);

		// The gun sits at (0, 1, 0) and its Aim at world (0, 1, 20). A line between them enters
		// Enemy1's box at z 9.5, a fraction of 0.475 of the way, before it reaches the wall at z
		// 15.
		MiniGun_FireScript_Handler gun = Place ("MiniGun_FireScript_Handler", levelObject, 0, 1, 0).AddComponent<MiniGun_FireScript_Handler> ();
		GameObject gunObject = gun.gameObject;
		Place ("Aim", gunObject, 0, 1, 20);
		gun.startPosition = gunObject.transform;
		gun.miniGun_FrontSideRotator = Make ("Barrel", gunObject);
		Add<MeshRenderer> ("Flash", gun.miniGun_FrontSideRotator);
		gun.emptyShellSpawn_location = Make ("ShellSpawn", gunObject);
		// The shell is an inactive template with a Rigidbody and ShellRemover_Handler, for copies
		// to start from.
		gun.emptyshells = Make ("Shell", gunObject, false);
		gun.emptyshells.AddComponent<Rigidbody> ();
		gun.emptyshells.AddComponent<ShellRemover_Handler> ();
		gun.bulletTracer = Add<ParticleSystem> ("Tracer", gunObject).gameObject;
		gun.gun_object = Add<Animation> ("Gun", gunObject).gameObject;
		gun.cam = Add<ShakeCamera> ("ShakeCamera", levelObject);
		// The scanner, lock and crosshair images hang under GameControls, so they hide whenever
		// the controls do; only the green crosshair starts shown.
		gun.scanner = Make ("Scanner", ui.gameControls, false);
		gun.targetLocked = Make ("TargetLocked", ui.gameControls, false);
		gun.greenCrossHair = Make ("GreenCrossHair", ui.gameControls);
		gun.redCrossHair = Make ("RedCrossHair", ui.gameControls, false);

		Add<SimpleRotate> ("SimpleRotate", levelObject);
		ParticleSystemMultiplier effect = Add<ParticleSystemMultiplier> ("ParticleSystemMultiplier", levelObject);
		effect.multiplier = 3;
		Add<ParticleSystem> ("Smoke", effect.gameObject);
		return level;
	}

	static LevelModel RoofTopLevel (GameObject parent)
	{
		// In the rescue level the cut scene camera and the dummy vehicles start shown, while the
		// real vehicles, the characters and the picking point start hidden.
		LevelModel level = Level (parent, "Carry the people to the ambulance.");
		level.isRescueLevel = true;
		RoofTopFireHandler fire = Add<RoofTopFireHandler> ("RoofTopFireHandler", level.gameObject);
		GameObject fireObject = fire.gameObject;
		fire.delay = 3;
		fire.cutSceneCam = Make ("CutSceneCam", fireObject);
		fire.dummyAmbulance = Make ("DummyAmbulance", fireObject);
		fire.dummyFireCar = Make ("DummyFireCar", fireObject);
		fire.realAmbulance = Make ("RealAmbulance", fireObject, false);
		fire.realFireCar = Make ("RealFireCar", fireObject, false);
		fire.characters = Make ("Characters", fireObject, false);
		fire.pickingPoint = Make ("PickingPoint", fireObject, false);
		return level;
	}

	static LevelModel PushPersonLevel (GameObject parent)
	{
		LevelModel level = Level (parent, "Catch the gangster.");
		PushPerson_RoofTop push = Add<PushPerson_RoofTop> ("PushPerson_RoofTop", level.gameObject);
		GameObject pushObject = push.gameObject;
		push.gangster = Make ("Gangster", pushObject);
		push.man = Make ("Man", pushObject);
		// The man's Animator starts disabled, and his Rigidbody starts with no velocity, so he
		// stays still until something moves him.
		push.man.AddComponent<Animator> ().enabled = false;
		push.man.AddComponent<Rigidbody> ();
		push.cutscene_camera = Make ("CutSceneCamera", pushObject);
		push.pickingSpot = Make ("PickingSpot", pushObject, false);
		push.DummyMan = Make ("DummyMan", pushObject, false);
		return level;
	}

	// One enemy stands at spawn point 0 when the level starts; the wave comes after the cut scene.
	static LevelModel RobotBattleLevel (GameObject parent)
	{
		LevelModel level = Level (parent, "Destroy the robot army.");
		level.isFightingLevel = true;
		level.enemiesCount = 1;
		RobotBattleHandler battle = Add<RobotBattleHandler> ("RobotBattleHandler", level.gameObject);
		GameObject battleObject = battle.gameObject;
		// The enemy template is inactive, so its box takes no part in linecasts or triggers.
		// Instantiate switches each copy on.
		battle.enemyPrefab = Enemy ("Enemy", battleObject, 0, false);
		battle.spawnPositions = new GameObject[6];
		for (int point = 0; point < 6; point++) {
			// The six spawn points run along z 30 from x -10 down in steps of 3: -10, -13, -16,
			// -19, -22 and -25.
			battle.spawnPositions [point] = Place ("SpawnPoint" + point, battleObject, -10 - 3 * point, 1, 30);
		}
		// Enemy3 is moved once the points exist, onto spawn point 0 at (-10, 1, 30); the level's
		// count of 1 is this enemy.
		Enemy ("Enemy3", battleObject, 0).transform.position = battle.spawnPositions [0].transform.position;
		battle.minimumEnemiesToSpawn = 2;
		battle.maximumEnemiesToSpawn = 4;
		battle.lastSpawnPosition = new int[3];
		battle.newPositions = new int[3];
		battle.group2ActiveTime = 1;
		battle.cutSceneLength = 2;
		battle.cutScene = Make ("CutScene", battleObject);
		// Group2 is an inactive child of the cut scene object, so it stays hidden while the cut
		// scene shows, until it is switched on itself.
		battle.group2Objects = new GameObject[] { Make ("Group2", battle.cutScene, false) };
		battle.liveEnvironment = Make ("LiveEnvironment", battleObject);
		battle.traffic = Make ("Traffic", battleObject);
		return level;
	}
}
