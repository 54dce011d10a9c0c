/*
 * Drives a five-star rating popup. Each starN method stores N in selected_rate and lights the
 * first N star objects. Set_Star closes the popup and, for ratings above 3, sends the player to
 * the store page: through a market URL when RelaseFor returns 1, and otherwise through
 * OnRateButtonPressed. That method starts a coroutine that builds an Android intent for the store
 * app, and rateInProgress blocks a second coroutine while one is running.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ratemanager : MonoBehaviour
{
    /// <summary>
    /// Holds the rating from the last star tap, 1 to 5; nothing here resets it, so a later Set_Star
    /// reuses it.
    /// </summary>
    int selected_rate;

    [SerializeField]
    private TextMeshProUGUI trt1, trt2, btn_txt;

    [SerializeField]
    private GameObject r1, r2, r3, r4, r5;

    [SerializeField]
    private GameObject parant;

    private bool rateInProgress;

    private void Start()
    {
       
    }

    public void star1()
    {
        selected_rate = 1;
        r1.SetActive(true);
        r2.SetActive(false);
        r3.SetActive(false);
        r4.SetActive(false);
        r5.SetActive(false);
    }

    public void star2()
    {
        selected_rate = 2;
        r1.SetActive(true);
        r2.SetActive(true);
        r3.SetActive(false);
        r4.SetActive(false);
        r5.SetActive(false);
    }

    public void star3()
    {
        selected_rate = 3;
        r1.SetActive(true);
        r2.SetActive(true);
        r3.SetActive(true);
        r4.SetActive(false);
        r5.SetActive(false);
    }

    public void star4()
    {
        selected_rate = 4;
        r1.SetActive(true);
        r2.SetActive(true);
        r3.SetActive(true);
        r4.SetActive(true);
        r5.SetActive(false);
    }

    public void star5()
    {
        selected_rate = 5;
        r1.SetActive(true);
        r2.SetActive(true);
        r3.SetActive(true);
        r4.SetActive(true);
        r5.SetActive(true);
    }

    public void Set_Star()
    {
        // Only 4 or 5 lead to the store; ratings 1 to 3 and the unset value 0 only close the
        // popup.
        if (selected_rate > 3)
        {
            parant.SetActive(false);
            // RelaseFor returns 2, so this call goes through OnRateButtonPressed.
            if (SaveLoadManager.RelaseFor() == 1)//cafebazaar
            {
                Application.OpenURL("market://details?id=com.norbefen.wball");
            }
            else//bazaar
            {
                OnRateButtonPressed();
            }
        }
        else
        {
            parant.SetActive(false);
        }
    }

    public void close()
    {
        parant.SetActive(false);
    }

    public void OnRateButtonPressed()
    {
        if (rateInProgress)
        {
            return;
        }
        StartCoroutine(GoToRatePageInMarket());
    }

    private IEnumerator GoToRatePageInMarket()
    {
        rateInProgress = true;

        // rateInProgress is already true during this 0.1 second wait, so taps in that window are
        // ignored.
        yield return new WaitForSeconds(0.10f);


        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
        // This is our redirection url
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=" + "com.norbefen.wball"));
        // setPackage limits the intent to that single package, so only that app can handle it.
        intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

        // to trigger app, as we are in the local player activity so we have to use that
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        try
        {
            // startActivity throws if no app can handle the intent; the exception is swallowed so
            // that rateInProgress is still cleared below.
            currentActivity.Call("startActivity", intentObject);
        }
        catch (System.Exception)
        {
        }

        rateInProgress = false;
    }
}
