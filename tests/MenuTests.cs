/*
 * Covers the menu flow: the Loading fade, the main menu buttons and sound setting, level selection
 * with locking and purchase, and the hero shop with buying, browsing and rewarded coins. The tests
 * read PlayerPrefs, GameConstants and the scene graph, and check outside calls such as ads, URLs,
 * scene loads and the exit bridge through matching lines in Engine.log. Stored PlayerPrefs values
 * are set before Load because scenes read them when they start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : Play {
	[Fact]
	public void LoadingFadesThenOpensMainMenu ()
	{
		// Loading hides the banner ad as it starts. Partway through the fade at 0.2 s the layer
		// alpha lies strictly between 0 and 1, and by 0.7 s the main menu is open.
		Load ("Loading");
		Assert.Contains ("Ad: HideBanner", Engine.log);
		Engine.Run (0.2f);
		float alpha = Get<Image> ("LoadingLayer").color.a;
		Assert.True (alpha > 0 && alpha < 1);
		Engine.Run (0.5f);
		Assert.NotNull (Find ("MainMenuHandler"));
	}

	[Fact]
	public void LoadingOpensTheChosenLevelOnceAndClearsTheChoice ()
	{
		// PlayLevel sends Loading to GamePlay instead of the menu and is cleared afterwards, so
		// the next load goes to the menu again.
		GameConstants.PlayLevel = true;
		Load ("Loading");
		Engine.Run (1);
		Assert.Contains ("Scene GamePlay", Engine.log);
		Assert.False (GameConstants.PlayLevel);
	}
}

public class MainMenuTests : Play {
	[Fact]
	public void FirstLaunchUnlocksLevelOneAndPlaysMenuMusic ()
	{
		// With nothing stored, the menu writes 1 as LevelsUnlocked, so cards 0 and 1 start open. A
		// stored value is kept, as the next test shows.
		Load ("MainMenu");
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		Assert.True (Playing ("MainMenuMusic"));
		Assert.Null (Find ("MoreApps"));
		Assert.Null (Find ("RateUs"));
	}

	[Fact]
	public void LaterLaunchKeepsStoredProgress ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, 3);
		Load ("MainMenu");
		Assert.Equal (3, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
	}

	[Fact]
	public void PlayShowsLevelSelectionWithItsMusic ()
	{
		Load ("MainMenu");
		Engine.Send ("MainMenuHandler", "PlayButtonClicked");
		Assert.NotNull (Find ("LevelSelectionScript"));
		Assert.Null (Find ("MainMenuHandler"));
		Assert.False (Playing ("MainMenuMusic"));
		Assert.True (Playing ("SelectionScreenMusic"));
	}

	[Fact]
	public void StoreSettingsAndAboutOpen ()
	{
		Load ("MainMenu");
		Engine.Send ("MainMenuHandler", "StoreClicked");
		Engine.Send ("MainMenuHandler", "SettingsClicked");
		Assert.NotNull (Find ("StoreDialogue"));
		Assert.NotNull (Find ("SettingsDialogue"));
		Engine.Run (1);
		Engine.Send ("MainMenuHandler", "AboutUsClicked");
		Assert.True (Playing ("ButtonClick"));
	}

	[Fact]
	public void MoreGamesAndRateUsShowAnAdThenTheStorePage ()
	{
		Load ("MainMenu");
		// Each of the two buttons shows one interstitial and then opens one store page URL, giving
		// two log lines of each kind.
		Engine.Send ("MainMenuHandler", "MoreGames");
		Engine.Send ("MainMenuHandler", "RateUs");
		Assert.Equal (2, Engine.log.Count (l => l == "Ad: ShowInterstitial"));
		Assert.Equal (2, Engine.log.Count (l => l.StartsWith ("OpenURL https://play.google.com/store/")));
	}

	[Fact]
	public void EscapeCallsTheBridgeAndExitDialogueAnswers ()
	{
		Load ("MainMenu");
		// Holding Escape for one frame logs the Android exit bridge call. The exit dialogue is
		// opened by hand here, then No hides it and Yes quits.
		Engine.keys.Add (KeyCode.Escape);
		Engine.Frame ();
		Assert.Contains ("Android org.roid.sharp.ILBridge.exit()", Engine.log);
		GameObject exitDialogue = Get<MainMenuHandler> ("MainMenuHandler").ExitDialogue;
		exitDialogue.SetActive (true);
		Engine.Send ("MainMenuHandler", "ExitNoPress");
		Assert.False (exitDialogue.activeSelf);
		Engine.Send ("MainMenuHandler", "ExitYesPress");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void SoundButtonTogglesMuteAndItsLabel ()
	{
		Load ("MainMenu");
		// The label starts in its sound-on text. The first click at (200, 150) is checked after
		// two frames and the second after one.
		Assert.Contains ("声音：开启", Engine.buttons);
		Engine.click = (200, 150);
		Engine.Frame ();
		Engine.Frame ();
		// Muting stores CloseSound as 1 and sets AudioListener.volume to 0, and the label switches
		// to its sound-off text. A second click sets the volume back to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("CloseSound"));
		Assert.Equal (0, AudioListener.volume);
		Assert.Contains ("声音：关闭", Engine.buttons);
		Engine.click = (200, 150);
		Engine.Frame ();
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void StoredMuteHoldsAfterARestart ()
	{
		// A stored CloseSound of 1 mutes the game as soon as the menu loads.
		PlayerPrefs.SetInt ("CloseSound", 1);
		Load ("MainMenu");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void RateUsDialogueButtons ()
	{
		Load ("MainMenu");
		RateUsHandler rateUs = Get<RateUsHandler> ("RateUsHandler");
		// Rating shows an interstitial, opens a URL and closes the dialogue. Not Now and Dislike
		// each show a rewarded video, which gives a count of 2. Never stores RateUs as 1 so the
		// dialogue can be suppressed. The test reactivates the object before each call because
		// every answer deactivates it.
		rateUs.RateUsClicked ();
		Assert.Contains ("Ad: ShowInterstitial", Engine.log);
		Assert.Contains (Engine.log, l => l.StartsWith ("OpenURL"));
		Assert.False (rateUs.gameObject.activeSelf);
		rateUs.gameObject.SetActive (true);
		rateUs.NotNowClicked ();
		rateUs.gameObject.SetActive (true);
		rateUs.DislikeClicked ();
		Assert.Equal (2, Engine.log.Count (l => l == "Ad: ShowRewardedVideo"));
		Assert.False (rateUs.gameObject.activeSelf);
		rateUs.gameObject.SetActive (true);
		rateUs.NeverClicked ();
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.False (rateUs.gameObject.activeSelf);
	}
}

public class LevelSelectionTests : Play {
	/// <summary>
	/// xUnit builds a new instance for each test, so every test here starts on a freshly opened
	/// level selection.
	/// </summary>
	public LevelSelectionTests ()
	{
		Load ("MainMenu");
		Engine.Send ("MainMenuHandler", "PlayButtonClicked");
	}

	/// <summary>
	/// A card is locked while its first child, the lock overlay, is active. With LevelsUnlocked at
	/// 1, Level1 is open and Level2 is locked.
	/// </summary>
	static bool Locked (int level)
	{
		return Find ("Level" + level).transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void CardsLockAboveTheUnlockedLevel ()
	{
		Assert.False (Locked (0));
		Assert.False (Locked (1));
		Assert.True (Locked (2));
		Assert.True (Locked (GameConstants.TotalLevels));
		Assert.NotNull (Find ("UnlockAllButton"));
	}

	[Fact]
	public void UnlockAllHidesOnlyWhenAllAreUnlocked ()
	{
		// The constructor has already loaded the menu, so after storing every level as unlocked
		// the scene is loaded again for the cards to read the new value.
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
		Load ("MainMenu");
		Engine.Send ("MainMenuHandler", "PlayButtonClicked");
		Assert.False (Locked (GameConstants.TotalLevels));
		Assert.Null (Find ("UnlockAllButton"));
	}

	[Fact]
	public void UnlockedCardOpensHeroShopAndLockedOneDoesNothing ()
	{
		// Card 2 is locked, so clicking it leaves the shop closed. Card 1 opens the shop, sets
		// currentLevel to 1 and clears the watch-video flag.
		Engine.Send ("LevelSelectionScript", "LevelCardClicked", 2);
		Assert.Null (Find ("RobotSelectionHandler"));
		Engine.Send ("LevelSelectionScript", "LevelCardClicked", 1);
		Assert.NotNull (Find ("RobotSelectionHandler"));
		Assert.Null (Find ("LevelSelectionScript"));
		Assert.Equal (1, GameConstants.currentLevel);
		Assert.False (GameConstants.isWatchVideoLevel);
	}

	[Fact]
	public void ContractLevelsArePlayableWhateverIsStored ()
	{
		// A card index above TotalLevels still opens the shop, even though no stored value unlocks
		// it.
		Engine.Send ("LevelSelectionScript", "LevelCardClicked", GameConstants.TotalLevels + 1);
		Assert.NotNull (Find ("RobotSelectionHandler"));
	}

	[Fact]
	public void WatchVideoLevelOpensHeroShop ()
	{
		// The level number is given first and used later: watchVideoToPlay keeps 3, and
		// startWatchVideoLevel applies it and sets isWatchVideoLevel.
		Engine.Send ("LevelSelectionScript", "watchVideoToPlay", 3);
		Engine.Send ("LevelSelectionScript", "startWatchVideoLevel");
		Assert.Equal (3, GameConstants.currentLevel);
		Assert.True (GameConstants.isWatchVideoLevel);
		Assert.NotNull (Find ("RobotSelectionHandler"));
	}

	[Fact]
	public void UnlockAllPurchase ()
	{
		// A failed purchase leaves the Unlock All button in place. A successful one stores
		// TotalLevels, removes the button and unlocks the last card at once.
		Engine.Send ("LevelSelectionScript", "unloackAllButtonClicked");
		Assert.Contains ("Going to Purchase ", Engine.log);
		Engine.Send ("LevelSelectionScript", "PurchaseFailed", "");
		Assert.NotNull (Find ("UnlockAllButton"));
		Engine.Send ("LevelSelectionScript", "PurchaseSuccessful", "");
		Assert.Equal (GameConstants.TotalLevels, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		Assert.Null (Find ("UnlockAllButton"));
		Assert.False (Locked (GameConstants.TotalLevels));
	}

	[Fact]
	public void ContractsTabAndBack ()
	{
		// Pressing the tab shows its tick. Releasing it swaps the simple panel for the contracts
		// panel and hides the tick, and Back swaps the panels back.
		Engine.Send ("LevelSelectionScript", "ContractsButtonDown");
		Assert.NotNull (Find ("TickImage"));
		Engine.Send ("LevelSelectionScript", "ContractsButtonUp");
		Assert.Null (Find ("SimpleLevels"));
		Assert.NotNull (Find ("ContractLevels"));
		Assert.Null (Find ("TickImage"));
		Engine.Send ("LevelSelectionScript", "BackToSimpleLevelsPressed");
		Assert.NotNull (Find ("SimpleLevels"));
		Assert.Null (Find ("ContractLevels"));
	}

	[Fact]
	public void BackGoesThroughLoadingToMainMenu ()
	{
		// Back loads the Loading scene rather than the menu directly, and the main menu appears
		// within 1 s.
		Engine.Send ("LevelSelectionScript", "backButtonPressed");
		Assert.Contains ("Scene Loading", Engine.log);
		Engine.Run (1);
		Assert.NotNull (Find ("MainMenuHandler"));
	}
}

public class HeroShopTests : Play {
	/// <summary>
	/// Card 0 is always open, so this reaches the shop for hero 0 no matter what is stored.
	/// </summary>
	static void OpenShop ()
	{
		Load ("MainMenu");
		Engine.Send ("MainMenuHandler", "PlayButtonClicked");
		Engine.Send ("LevelSelectionScript", "LevelCardClicked", 0);
	}

	[Fact]
	public void ShopStartsOnHeroZeroWithTutorialAndChineseTexts ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 250);
		OpenShop ();
		// Hero 0 costs 0, has a stamina fill of 0.2 and is owned, so Select shows instead of Buy.
		// The tutorial animation on the buy button plays on a first visit.
		Assert.Equal (0.2f, Get<Image> ("Stamina").fillAmount);
		Assert.Equal ("0", Get<Text> ("Cost").text);
		Assert.Equal ("250", Get<Text> ("TotalCoins").text);
		Assert.NotNull (Find ("SelectButton"));
		Assert.Null (Find ("BuyButton"));
		Assert.True (Get<RobotSelectionHandler> ("RobotSelectionHandler").buyButton.GetComponent<Animation> ().isPlaying);
		// Inactive children are included so the dialogue texts can be checked in Chinese before
		// those dialogues open.
		string[] texts = Find ("RobotSelectionHandler").GetComponentsInChildren<Text> (true).Select (t => t.text).ToArray ();
		Assert.Contains ("恭喜!现在这个英雄是你的了。", texts);
		Assert.Contains ("你确定要买这个英雄吗?", texts);
		Assert.Contains ("哦!你没有足够的硬币来买这个超级英雄。", texts);
		Assert.Null (Find ("WatchVideoButton"));
	}

	[Fact]
	public void TutorialShowsOnlyOnTheFirstVisit ()
	{
		OpenShop ();
		// Opening the shop a second time is expected not to replay the buy button animation.
		OpenShop ();
		Assert.False (Get<RobotSelectionHandler> ("RobotSelectionHandler").buyButton.GetComponent<Animation> ().isPlaying);
	}

	[Fact]
	public void ArrowsBrowseHeroesAndHideAtBothEnds ()
	{
		OpenShop ();
		Assert.Null (Find ("LeftArrow"));
		// ArrowClicked(false) moves one hero right. Four clicks from hero 0 reach hero 4, the last
		// one: its cost is 2000, its stamina is full, the right arrow is hidden and the hero is
		// not owned.
		for (int hero = 1; hero <= 4; hero++) {
			Engine.Send ("RobotSelectionHandler", "ArrowClicked", false);
		}
		Assert.Null (Find ("RightArrow"));
		Assert.NotNull (Find ("LeftArrow"));
		Assert.Equal ("2000", Get<Text> ("Cost").text);
		Assert.Equal (1f, Get<Image> ("Stamina").fillAmount);
		Assert.NotNull (Find ("BuyButton"));
		Assert.Null (Find ("SelectButton"));
		Assert.NotNull (Find ("Robot4"));
		Assert.Null (Find ("Robot0"));
	}

	[Fact]
	public void BuyingWithAnExactBalanceOwnsTheHero ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 500);
		OpenShop ();
		Engine.Send ("RobotSelectionHandler", "ArrowClicked", false);
		Engine.Send ("RobotSelectionHandler", "BuyClicked");
		Assert.NotNull (Find ("ConfirmationDialogue"));
		Engine.Send ("RobotSelectionHandler", "YesClicked");
		// Hero 1 costs 500, so a balance of 500 buys it and leaves 0, and robot1 is stored as 1.
		// OkButtonClicked(false) then closes the success dialogue.
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.robot1));
		Assert.Equal ("0", Get<Text> ("TotalCoins").text);
		Assert.NotNull (Find ("SelectButton"));
		Engine.Send ("RobotSelectionHandler", "OkButtonClicked", false);
		Assert.Null (Find ("PurchaseSuccessfulDialogue"));
	}

	[Fact]
	public void BuyingWithoutEnoughCoinsOrSayingNo ()
	{
		// A balance of 499 is one coin short. Yes opens the not-enough dialogue without storing
		// the hero, and OkButtonClicked(true) closes it. Saying No shows a non-skippable ad and
		// leaves the coins at 499.
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 499);
		OpenShop ();
		Engine.Send ("RobotSelectionHandler", "ArrowClicked", false);
		Engine.Send ("RobotSelectionHandler", "BuyClicked");
		Engine.Send ("RobotSelectionHandler", "YesClicked");
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.robot1));
		Assert.NotNull (Find ("NotEnoughCoinsDialogue"));
		Engine.Send ("RobotSelectionHandler", "OkButtonClicked", true);
		Assert.Null (Find ("NotEnoughCoinsDialogue"));
		Engine.Send ("RobotSelectionHandler", "BuyClicked");
		Engine.Send ("RobotSelectionHandler", "NoClicked");
		Assert.Null (Find ("ConfirmationDialogue"));
		Assert.Contains ("Ad: ShowNonSkipable", Engine.log);
		Assert.Equal (499, PlayerPrefs.GetInt (MyPlayerPrefs.coins));
	}

	[Fact]
	public void SelectStoresTheHeroAndOpensTheLevel ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.robot1, 1);
		OpenShop ();
		Engine.Send ("RobotSelectionHandler", "ArrowClicked", false);
		// Select stores the hero as prev_robot and currentRobot, then loads the Loading scene,
		// which opens GamePlay within 1 s.
		Engine.Send ("RobotSelectionHandler", "SelectClicked");
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.prev_robot));
		Assert.Equal (1, GameConstants.currentRobot);
		Assert.Contains ("Scene Loading", Engine.log);
		Engine.Run (1);
		Assert.Contains ("Scene GamePlay", Engine.log);
	}

	[Fact]
	public void BackReturnsToLevelSelection ()
	{
		OpenShop ();
		Engine.Send ("RobotSelectionHandler", "BackClicked");
		Assert.NotNull (Find ("LevelSelectionScript"));
		Assert.NotNull (Find ("LevelSelectionCam"));
		Assert.Null (Find ("RobotSelectionHandler"));
	}

	[Fact]
	public void WatchingAVideoAddsAHundredCoins ()
	{
		OpenShop ();
		// The video request raises addCoins, and the reward callback adds 100 coins. With nothing
		// stored this takes both the shown total and totalCoinsEarned from 0 to 100.
		Engine.Send ("RobotSelectionHandler", "watchVideoToGetCoins");
		Assert.True (GameConstants.addCoins);
		Engine.Send ("RobotSelectionHandler", "AddCoinsForWatchVideo");
		Assert.Equal ("100", Get<Text> ("TotalCoins").text);
		Assert.Equal (100, PlayerPrefs.GetInt (MyPlayerPrefs.totalCoinsEarned));
	}
}
