/*
 * Drives the robot selection screen: browsing five robots with arrows, showing their stat bars and
 * price, buying locked ones with stored coins, and choosing one to start the level. Ownership,
 * coins, the last chosen robot and the first-visit flag all live in PlayerPrefs. Views are redrawn
 * through HideAllRobots, ShowDetailsOfRobot and SwitchButtons, with HideUnlockAllButton after a
 * purchase and ManageArrowButtons after navigation. On the first visit Start runs the buy, yes and
 * ok handlers in a row in tutorial mode. It then swaps three dialog texts for Chinese versions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RobotSelectionHandler : MonoBehaviour
{

    public delegate void BackPressed();
    public static event BackPressed OnBackPressed;


	/// <summary>
	/// Index from 0 to 4 into robotSprites and every detail array. Arrow clicks change it by one,
	/// and SelectClicked copies it into GameConstants.
	/// </summary>
	private int currentRobot;
    private int totalCoins;
    public Image stamina;
    public Image health;
    public Image energy;
    public Image power;
    public Text cost;
    public float[] staminaDetails;
    public float[] healthDetails;
    public float[] energyDetails;
    public float[] powerDetails;
    public int[] costDetails;
    public Text totalCoinsText;

    public GameObject selectButton;
    public GameObject buyButton;
    public GameObject unloackAllButton;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject backButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;
    public GameObject watchVideoButton;
    public GameObject[] robotSprites;
    public GameObject confirmationDialogue;
    public GameObject purchaseSuccessfulDialogue;
    public GameObject notEnoughCoinsDialogue;
    public GameObject levelSelection;
    public GameObject levelSelectionCam;
    private bool isShowingTutorial;

    public GameObject selectedImage;

    public int robot_index;


    void OnEnable()
	{
    }

	/// <summary>
	/// Toggles the interactable state of the navigation buttons: the tutorial turns them off and
	/// OkButtonClicked turns them back on. The buy and yes buttons are not included.
	/// </summary>
	void SetButtonInteractAbles(bool val)
	{
        selectButton.GetComponent<Button>().interactable = val;
        backButton.GetComponent<Button>().interactable = val;
        unloackAllButton.GetComponent<Button>().interactable = val;
        rightArrow.GetComponent<Button>().interactable = val;
        leftArrow.GetComponent<Button>().interactable = val;
        noButton.GetComponent<Button>().interactable = val;

    }

	/// <summary>
	/// Only activates the chosen sprite, so callers hide the others first with HideAllRobots. The
	/// four stat values are written to Image.fillAmount, which is clamped to 0..1, so 0.6 fills a
	/// bar to 60 percent.
	/// </summary>
	void ShowDetailsOfRobot(int index)
	{
        robotSprites[index].SetActive(true);
        stamina.fillAmount = staminaDetails[index];
        health.fillAmount = healthDetails[index];
        energy.fillAmount = energyDetails[index];
        power.fillAmount = powerDetails[index];
        cost.text = costDetails[index].ToString();
    }

    void SetTotalCoins()
    {
        // Coins default to 0 when the key has never been written.
        totalCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        totalCoinsText.text = totalCoins.ToString();
    }

	void SwitchButtons(int index)
	{
        // Robot 0 always counts as owned. Robots 1 to 4 count as owned once their PlayerPrefs flag
        // is 1, which YesClicked writes after a real purchase.
        if (index == 0 || (index == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1  || (index == 2 && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1) || (index == 3 && PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1)
            || (index == 4 && PlayerPrefs.GetInt(MyPlayerPrefs.robot4, 0) == 1)))
		{
            // prev_robot defaults to 0, so before any choice has been made the free robot shows
            // the selected marker.
            if(PlayerPrefs.GetInt(MyPlayerPrefs.prev_robot,0) == index )
			{
                print("con--1");
                selectButton.SetActive(true);
                selectedImage.SetActive(true);
                buyButton.SetActive(false);
            }
            else
			{
                print("con--2");

                selectButton.SetActive(true);
                selectedImage.SetActive(false);
                buyButton.SetActive(false);
            }

        }
		else
		{
            Debug.Log("switch button");
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            buyButton.SetActive(true);
        }
	}

    /// <summary>
    /// Stores the choice in GameConstants for the next scene and in PlayerPrefs so SwitchButtons
    /// marks it next time. It then frees unused assets and loads the Loading scene.
    /// </summary>
    public void SelectClicked()
	{
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetSelectionScreenMusic(false);
        GameConstants.currentRobot = currentRobot;
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowInterstitial();
        PlayerPrefs.SetInt(MyPlayerPrefs.prev_robot, currentRobot);
        GameConstants.PlayLevel = true;
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Clears both level flags and returns to level selection by swapping active objects rather
    /// than by loading a scene.
    /// </summary>
    public void BackClicked()
	{
        SoundManager.instance.PlayButtonClickSound();
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowRewardedVideo();
        GameConstants.isWatchVideoLevel = false;
        GameConstants.PlayLevel = false;
        levelSelection.SetActive(true);
        levelSelectionCam.SetActive(true);
        gameObject.SetActive(false);
	}

    void HideUnlockAllButton()
	{
        // Only the four paid robots are checked. Once all four flags are 1, the unlock-all button
        // is hidden.
        if(PlayerPrefs.GetInt(MyPlayerPrefs.robot1, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot2, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot3, 0) == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.robot4, 0) == 1)
		{
            unloackAllButton.SetActive(false);
		}
	}

    public void watchVideoToGetCoins()
    {
        SoundManager.instance.PlayButtonClickSound();
        // Only raises GameConstants.addCoins; no coins are added here.
        GameConstants.addCoins = true;
    }


    public void AddCoinsForWatchVideo()
    {

        Debug.Log("Adding Coins");
        // Adds 100 to both the spendable balance and the lifetime earned total, then refreshes the
        // on-screen balance, so 250 becomes 350.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 100);
        PlayerPrefs.SetInt(MyPlayerPrefs.totalCoinsEarned, PlayerPrefs.GetInt(MyPlayerPrefs.totalCoinsEarned, 0) + 100);
        SetTotalCoins();
    }

    void ManageArrowButtons()
	{
        // Both arrows are hidden first and then re-shown by range: right for robots 0 to 3 and
        // left for 1 to 4. At robot 0 only right shows, and at robot 4 only left.
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);
        if (currentRobot == 0 || currentRobot == 1 || currentRobot == 2 || currentRobot == 3)
		{
            rightArrow.SetActive(true);
        }
        if (currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4)
        {
            leftArrow.SetActive(true);
        }
    }

    /// <summary>
    /// Has no bounds check of its own. It relies on ManageArrowButtons hiding the arrow that would
    /// move past 0 or 4.
    /// </summary>
    public void ArrowClicked(bool isLeft)
	{
        SoundManager.instance.PlayButtonClickSound();
        if (isLeft)
		{
            currentRobot = currentRobot - 1;
        }
		else
		{
            currentRobot = currentRobot + 1;
		}

        // Every sprite must be hidden before ShowDetailsOfRobot activates the new one, otherwise
        // the previous robot would stay visible.
        HideAllRobots();
        ShowDetailsOfRobot(currentRobot);
        SwitchButtons(currentRobot);
        ManageArrowButtons();
    }

    void HideAllRobots()
	{
		for (int i = 0; i < robotSprites.Length; i++)
		{
            robotSprites[i].SetActive(false);
		}
	}

    public void BuyClicked()
	{
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(true);
        // In tutorial mode the pointing animation moves from the buy button to the yes button. The
        // scale reset undoes whatever size the stopped animation left behind.
        if (isShowingTutorial)
		{
            buyButton.GetComponent<Animation>().Stop();
            buyButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            yesButton.GetComponent<Animation>().Play();
        }
    }

    public void YesClicked()
	{
        SoundManager.instance.PlayButtonClickSound();
        confirmationDialogue.SetActive(false);
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowInterstitial();

        // The tutorial branch reports success without checking or spending coins and without
        // setting any ownership flag.
        if (isShowingTutorial) // if i am showing tutorial
        {
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            purchaseSuccessfulDialogue.SetActive(true);
            yesButton.GetComponent<Animation>().Stop();
            yesButton.transform.localScale = new Vector3(0.8f,0.8f, 0.8f);
            okButton.GetComponent<Animation>().Play();
        }
		else
		{
            // A real purchase needs coins of at least costDetails[currentRobot]. With 500 coins
            // and a cost of 300, the robot's flag is set, 200 coins remain and the success dialog
            // shows; with 250 coins the not-enough-coins dialog shows instead.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) >= costDetails[currentRobot])
            {
                // Robot 0 has no flag to set, and SwitchButtons never offers buy for it.
                if (currentRobot == 1)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.robot1, 1);
                }
                if (currentRobot == 2)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.robot2, 1);
                }
                if (currentRobot == 3)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.robot3, 1);
                }
                if (currentRobot == 4)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.robot4, 1);
                }
                PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) - costDetails[currentRobot]);
                SetTotalCoins();
                // Refreshing the buttons after the flag is written turns buy into select for this
                // robot.
                SwitchButtons(currentRobot);
                HideUnlockAllButton();
                purchaseSuccessfulDialogue.SetActive(true);
            }
            else
            {
                notEnoughCoinsDialogue.SetActive(true);
            }
        }
    }

    public void NoClicked()
	{
        SoundManager.instance.PlayButtonClickSound();
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowNonSkipable();
        confirmationDialogue.SetActive(false);
	}

    /// <summary>
    /// Both dialogs share this handler, and the flag picks which one to close.
    /// </summary>
    public void OkButtonClicked(bool isNotEnoughCoinsDialogue)
	{
        SoundManager.instance.PlayButtonClickSound();
        if (isNotEnoughCoinsDialogue)
		{
            notEnoughCoinsDialogue.SetActive(false);
        }
		else
		{
            purchaseSuccessfulDialogue.SetActive(false);
        }

		
        // Leaving tutorial mode re-enables the buttons, stops the ok animation and redraws the
        // whole screen for the current robot.
        if (isShowingTutorial)
		{
            SetButtonInteractAbles(true);
            isShowingTutorial = false;
            okButton.GetComponent<Animation>().Stop();
            okButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            HideAllRobots();
            SetTotalCoins();
            ShowDetailsOfRobot(currentRobot);
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            ManageArrowButtons();
        }
    }

    private void Start()
	{
        Debug.Log("RobotSelectionHandler Start ------------");
        currentRobot = 0;
        HideAllRobots();
        SetTotalCoins();
        ShowDetailsOfRobot(currentRobot);
        SwitchButtons(currentRobot);

        // The flag is written at once, so later visits skip the tutorial.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.RobotSelectionFirstTime, 0) == 0)
		{
            PlayerPrefs.SetInt(MyPlayerPrefs.RobotSelectionFirstTime, 1);
            isShowingTutorial = true;
            SetButtonInteractAbles(false);
            selectedImage.SetActive(false);
            selectButton.SetActive(false);
            selectedImage.SetActive(false);
            // These three calls run in the same frame with isShowingTutorial true, so each takes
            // its tutorial branch. OkButtonClicked then clears the flag and restores the buttons,
            // which leaves only the buy button's animation running.
            BuyClicked();
            YesClicked();
            OkButtonClicked(true);
            purchaseSuccessfulDialogue.SetActive(false);
            buyButton.GetComponent<Animation>().Play();
            Debug.Log("buy robot");
        }

        // FindObjectsOfType returns only active objects, but GetComponentsInChildren(true) also
        // reaches Text under inactive children such as the hidden dialogs. A Text can be visited
        // once per ancestor, but after the first swap it no longer matches, so later visits change
        // nothing.
        foreach (GameObject sceneObject in FindObjectsOfType(typeof(GameObject)))
        {
            Debug.Log("gameObject name ------------" + sceneObject.gameObject.name);
            foreach (Text autoText in sceneObject.GetComponentsInChildren<Text>(true))
            {
                Debug.Log(" gameObject text -------------" + autoText.text);
                // A swap needs the exact English text including punctuation; any other text is
                // left unchanged.
                if (autoText.text == "Congrats! Now this hero is yours.")
                {
                    autoText.text = "恭喜!现在这个英雄是你的了。";
                }
                else if (autoText.text == "Are you sure you want to buy this hero?")
                {
                    autoText.text = "你确定要买这个英雄吗?";
                }
                else if (autoText.text == "Oops! You don't have sufficient coins to buy this super hero.")
                {
                    autoText.text = "哦!你没有足够的硬币来买这个超级英雄。";
                }
            }
        }

        watchVideoButton.gameObject.SetActive(false);
    }
}
