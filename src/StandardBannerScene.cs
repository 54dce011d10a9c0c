/*
 * Keeps one banner controller in a static singleton, where any later instance destroys its whole
 * game object, and shows or hides a Tapsell Plus banner, logging the zone it answers with or the
 * error message.
 */
using TapsellPlusSDK;
using UnityEngine;

public class StandardBannerScene : MonoBehaviour
{
    public static StandardBannerScene singleton;

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }
        else if (singleton != this)
        {
            Destroy(gameObject);
        }
    }

    public void Show()
    {
        TapsellPlus.showBannerAd("YOUR_STANDARD_BANNER_ZONE_ID", BannerType.BANNER_320x50, Gravity.BOTTOM, Gravity.CENTER,
        delegate (string zoneId)
        {
            Debug.Log("on response " + zoneId);
        }, delegate (TapsellError error)
        {
            Debug.Log("Error " + error.message);
        });
    }

    public void hide()
    {
        TapsellPlus.hideBanner();
    }
}
