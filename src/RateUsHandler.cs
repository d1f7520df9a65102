/*
 * Handles the rate prompt's four buttons, and each one plays the click sound and then hides this
 * panel. Rating shows an interstitial and opens the store page, not-now and dislike show a
 * rewarded video, and never stores RateUs as 1 without showing an ad.
 */
using UnityEngine;
using UnityEngine.UI;




public class RateUsHandler : MonoBehaviour
{

    public void RateUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        
        // The ad manager is looked up by name on each click, so an object named Ads_Manager must
        // be in the loaded scene.
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowInterstitial();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        this.gameObject.SetActive(false);
    }
    public void NotNowClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowRewardedVideo();
        this.gameObject.SetActive(false);
    }

    public void DislikeClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        GameObject.Find("Ads_Manager").GetComponent<Ads_Manager>().ShowRewardedVideo();
        this.gameObject.SetActive(false);
    }

    public void NeverClicked()
    {
        PlayerPrefs.SetInt("RateUs",1);
        SoundManager.instance.PlayButtonClickSound();
        this.gameObject.SetActive(false);
    }

}
