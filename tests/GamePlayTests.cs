/*
 * Drives the GamePlay scene through the Play base helpers and checks level setup, cut-scene
 * timing, objective dialogues, minigun and rocket combat, enemy counting, level unlocking and the
 * pause menu. Each test first calls StartLevel, which sets the shared GameConstants level and hero
 * before Load. Engine.Run advances time by the given seconds, and several tests split one wait
 * into steps so that an event is checked on both sides of its moment.
 */
using System.Linq;
using Invector.vActionCamera;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play {
	// The fighting level with the minigun and the rocket's target.
	const int F = 1;

	/// <summary>
	/// Hero 2 is always used, so the start test expects Robot2 in the scene and no Robot0.
	/// </summary>
	static void StartLevel (int level)
	{
		GameConstants.currentLevel = level;
		GameConstants.currentRobot = 2;
		Load ("GamePlay");
	}

	static string Count ()
	{
		return Get<Text> ("CriminalCount").text;
	}

	/// <summary>
	/// An open objective dialogue is expected to pause the game with Time.timeScale at 0 and to
	/// hide GameControls until its OK button is clicked.
	/// </summary>
	static void AssertObjectiveShows (string objectiveText)
	{
		Assert.Equal (objectiveText, Get<Text> ("ObjectiveText").text);
		Assert.Equal (0, Time.timeScale);
		Assert.Null (Find ("GameControls"));
	}

	[Fact]
	public void StartShowsTheChosenLevelWithTheChosenHero ()
	{
		StartLevel (F);
		LevelModel level = LevelHandler.instance.levelModel;
		Assert.Same (LevelHandler.instance.levels [F], level);
		Assert.True (level.gameObject.activeInHierarchy);
		// The hero is placed at the level's start z, and the criminal counter starts at 2 for this
		// level.
		Assert.Equal (level.startPosition.position.z, Find ("Robot2").transform.position.z);
		Assert.Null (Find ("Robot0"));
		Assert.Equal ("2", Count ());
	}

	[Fact]
	public void RoofTopFireCutSceneThenObjectiveAndItsOk ()
	{
		StartLevel (0);
		// Waiting 2.9 s and then 0.2 s places the end of CutScene3 between 2.9 and 3.1 seconds
		// after loading, when the fire car and picking point appear.
		Engine.Run (2.9f);
		Assert.True (Playing ("CutScene3"));
		Assert.Null (Find ("RealAmbulance"));
		Engine.Run (0.2f);
		Assert.Null (Find ("CutSceneCam"));
		Assert.NotNull (Find ("RealFireCar"));
		Assert.NotNull (Find ("PickingPoint"));
		Assert.False (Playing ("CutScene3"));
		AssertObjectiveShows ("Carry the people to the ambulance.");
		// The dialogue box sound follows a tenth of a second later, and OK restores timeScale to 1
		// and brings the controls back.
		Engine.Run (0.1f);
		Assert.True (Playing ("DialogueBox"));
		Engine.Send ("ObjectiveDialogueHandler", "OkButtonClicked");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (Find ("ObjectiveDialogueHandler"));
		Assert.NotNull (Find ("GameControls"));
	}

	[Fact]
	public void PushPersonCutSceneThenObjective ()
	{
		StartLevel (2);
		// By 1.1 s the pushed man has his animator and gravity on, and by 5.1 s the cut-scene
		// camera is gone and the objective is up.
		Engine.Run (1.1f);
		Assert.True (Get<Animator> ("Man").enabled);
		Assert.True (Get<Rigidbody> ("Man").useGravity);
		Engine.Run (4);
		Assert.Null (Find ("CutSceneCamera"));
		Assert.NotNull (Find ("DummyMan"));
		AssertObjectiveShows ("Catch the gangster.");
	}

	[Fact]
	public void RobotBattleCutSceneSpawnsAWaveThenObjective ()
	{
		StartLevel (3);
		Assert.Null (Find ("LiveEnvironment"));
		Engine.Run (1.1f);
		Assert.NotNull (Find ("Group2"));
		// After the cut-scene, the count of active objects named Enemy and the counter text must
		// both equal numberOfEnemiesToSpawn.
		Engine.Run (2);
		int wave = Get<RobotBattleHandler> ("RobotBattleHandler").numberOfEnemiesToSpawn;
		Assert.Equal (wave, Engine.objects.Count (o => o.name == "Enemy" && o.activeInHierarchy));
		Assert.Equal (wave.ToString (), Count ());
		Assert.Null (Find ("CutScene"));
		Assert.NotNull (Find ("Traffic"));
		AssertObjectiveShows ("Destroy the robot army.");
	}

	[Fact]
	public void WavesNeverStandOnTheLastWavesPoints ()
	{
		StartLevel (3);
		RobotBattleHandler battle = Get<RobotBattleHandler> ("RobotBattleHandler");
		// The first call fills lastSpawnPosition. ToArray snapshots the current wave's points
		// before the next call, and the test then expects the new wave to share none of them,
		// compared over the first numberOfEnemiesToSpawn entries.
		battle.ManageEnemies ();
		for (int wave = 0; wave < 40; wave++) {
			int[] last = battle.lastSpawnPosition.Take (battle.numberOfEnemiesToSpawn).ToArray ();
			battle.ManageEnemies ();
			Assert.Empty (battle.newPositions.Take (battle.numberOfEnemiesToSpawn).Intersect (last));
		}
	}

	[Fact]
	public void MinigunScansThenFiresUntilTheEnemyIsGone ()
	{
		StartLevel (F);
		MiniGun_FireScript_Handler gun = Get<MiniGun_FireScript_Handler> ("MiniGun_FireScript_Handler");
		// At 0.3 s the scanner shows and the gun is idle. By 0.7 s it is firing, with all its
		// effects on and shells moving forward along z.
		Engine.Run (0.3f);
		Assert.NotNull (Find ("Scanner"));
		Assert.False (gun.firing);
		Engine.Run (0.4f);
		Assert.True (gun.firing);
		Assert.NotNull (Find ("RedCrossHair"));
		Assert.True (Get<ShakeCamera> ("ShakeCamera").isShakeRunning);
		Assert.True (Get<ParticleSystem> ("Tracer").emission.enabled);
		Assert.True (Get<MeshRenderer> ("Flash").enabled);
		Assert.True (Get<Animation> ("Gun").isPlaying);
		Assert.True (Playing ("MiniGunFired"));
		Assert.True (Get<Rigidbody> ("Shell").velocity.z > 0);
		// By 1.2 s one of the two enemies is down. By 4.2 s Enemy1 is gone and every firing effect
		// has stopped.
		Engine.Run (0.5f);
		Assert.Equal ("1", Count ());
		Engine.Run (3);
		Assert.Null (Find ("Enemy1"));
		Assert.False (gun.firing);
		Assert.NotNull (Find ("GreenCrossHair"));
		Assert.False (Playing ("MiniGunFired"));
		Assert.False (Get<ParticleSystem> ("Tracer").emission.enabled);
	}

	[Fact]
	public void MinigunStopsWhenAimedAtEmptySpace ()
	{
		StartLevel (F);
		MiniGun_FireScript_Handler gun = Get<MiniGun_FireScript_Handler> ("MiniGun_FireScript_Handler");
		Engine.Run (0.6f);
		Assert.True (gun.firing);
		// Moving Aim to an empty point must stop firing within one frame.
		Find ("Aim").transform.position = new Vector3 (20, 1, 20);
		Engine.Frame ();
		Assert.False (gun.firing);
		Assert.False (Playing ("MiniGunFired"));
		Assert.False (Get<ParticleSystem> ("Tracer").emission.enabled);
	}

	[Fact]
	public void ShellsAreGoneAfterHalfASecond ()
	{
		StartLevel (F);
		MiniGun_FireScript_Handler gun = Get<MiniGun_FireScript_Handler> ("MiniGun_FireScript_Handler");
		// The test spawns this shell itself so its lifetime starts at a known time: it is still
		// present at 0.4 s and gone by 0.6 s.
		GameObject shell = Object.Instantiate (gun.emptyshells, Vector3.zero, gun.transform.rotation);
		Engine.Run (0.4f);
		Assert.Contains (shell, Engine.objects);
		Engine.Run (0.2f);
		Assert.DoesNotContain (shell, Engine.objects);
	}

	[Fact]
	public void RocketFiresAfterASecondAndKillsEnemy2 ()
	{
		StartLevel (F);
		// At 0.9 s nothing named Rocket exists. At 1.5 s the rocket is hidden, the blast plays and
		// Enemy2 is at -100 hit points. The button is usable again by 10.4 s.
		Engine.Send ("LauncherMechanics_Handler", "rocketLauncher_Clicked");
		Assert.False (GpUiManager.instance.rocketButton.interactable);
		Assert.True (Playing ("RocketFired"));
		Engine.Run (0.9f);
		Assert.Null (Find ("Rocket"));
		Engine.Run (0.6f);
		Assert.False (Get<MeshRenderer> ("Rocket").enabled);
		Assert.True (Playing ("Blast"));
		Assert.Equal (-100, Get<CharacterDamage> ("Enemy2").hitPoints);
		Engine.Run (1);
		Assert.Null (Find ("Rocket"));
		Engine.Run (7.9f);
		Assert.True (GpUiManager.instance.rocketButton.interactable);
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelAndUnlocksTheNext ()
	{
		StartLevel (F);
		Engine.Send ("LauncherMechanics_Handler", "rocketLauncher_Clicked");
		// Both enemies fall within 3.5 s. Completing level 1 stores 2 as LevelsUnlocked, and
		// Enemy2's body is removed 3 s later.
		Engine.Run (3.5f);
		Assert.Equal ("0", Count ());
		Assert.NotNull (Find ("LevelCompleteDialogue"));
		Assert.Null (Find ("GameControls"));
		Assert.Equal (2, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		Engine.Run (3);
		Assert.Null (Find ("Enemy2"));
	}

	[Fact]
	public void EachEnemyDiesOnce ()
	{
		StartLevel (F);
		CharacterDamage enemy = Get<CharacterDamage> ("Enemy2");
		// Two lethal hits on the same enemy must lower the count from 2 only to 1.
		enemy.ApplyDamage (200, Vector3.zero, Vector3.zero, null);
		enemy.ApplyDamage (200, Vector3.zero, Vector3.zero, null);
		Assert.Equal (1, LevelHandler.instance.levelModel.enemiesCount);
	}

	[Fact]
	public void LevelCompleteUnlocksNoLevelAboveTotalLevelsAndNeverLowers ()
	{
		// Completing the last level writes nothing, so 0 remains. Completing level 1 with 3 stored
		// keeps 3 rather than writing 2.
		StartLevel (GameConstants.TotalLevels);
		GpUiManager.instance.ShowLevelCompleteDialogue ();
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		GameConstants.currentLevel = F;
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, 3);
		GpUiManager.instance.ShowLevelCompleteDialogue ();
		Assert.Equal (3, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
	}

	[Fact]
	public void PauseResumeRestartAndHome ()
	{
		StartLevel (0);
		InvectorJoystick joystick = GpUiManager.instance.thirdPersonJoystick.GetComponent<InvectorJoystick> ();
		// Pause stops time, freezes the joystick and hides the controls, and Resume undoes all
		// three. Restart and Home each reload a scene, which is checked after 1 s.
		Engine.Send ("GpUiManager", "PauseClicked");
		Assert.Equal (0, Time.timeScale);
		Assert.True (joystick.stopMovement);
		Assert.Null (Find ("GameControls"));
		Engine.Send ("PauseHandler", "ResumeClicked");
		Assert.Equal (1, Time.timeScale);
		Assert.False (joystick.stopMovement);
		Assert.Null (Find ("PauseHandler"));
		Engine.Send ("GpUiManager", "PauseClicked");
		Engine.Send ("PauseHandler", "RestartClicked");
		Engine.Run (1);
		Assert.NotNull (Find ("RoofTopFireHandler"));
		Engine.Send ("GpUiManager", "PauseClicked");
		Engine.Send ("PauseHandler", "HomeClicked");
		Engine.Run (1);
		Assert.NotNull (Find ("MainMenuHandler"));
	}
}
