/*
 * Runs the menu's gift-video flow. FreeGemByVideo shows a wait screen and requests a rewarded
 * video from the ad SDK, and Show plays it once it is available. A reward adds 20 to the value
 * kept by get/setHighScore and refreshes the menu text through MenuLoader. Every callback hides
 * the wait screen.
 */
using TapsellPlusSDK;
using UnityEngine;

public class GetVideoAndWhiting : MonoBehaviour
{
    [SerializeField]
    private GameObject waitscreen;

    //ارسال پیام به سرور  و گرفتن نتیجه
    public void Show(string ZONE_ID)
    {
        TapsellPlus.showAd(ZONE_ID, delegate (string zoneId)
        {
            Debug.Log("onOpenAd " + zoneId);
            waitscreen.SetActive(false);
        }, delegate (string zoneId)
        {
            Debug.Log("onCloseAd " + zoneId);
            waitscreen.SetActive(false);
        }, delegate (string zoneId)
        {
            Debug.Log("onReward " + zoneId);
            waitscreen.SetActive(false);
            SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 20);
            MenuLoader.instance.UpdateText();
        }, delegate (TapsellError error)
        {
            Debug.Log("onError " + error.message);
            waitscreen.SetActive(false);
        });
    }
    //get video for gift ram
    public void FreeGemByVideo()
    {
        waitscreen.SetActive(true);
        string ZID = "YOUR_GIFT_REWARDED_ZONE_ID";
        // Show runs only from the success callback, so nothing is played when the request fails.
        TapsellPlus.requestRewardedVideo(ZID, delegate (string zoneId)
        {
            Debug.Log("on response " + zoneId);
            waitscreen.SetActive(false);
            Show(ZID);
        }, delegate (TapsellError error)
        {
            Debug.Log("Error " + error.message);
            waitscreen.SetActive(false);
        });
    }
}
