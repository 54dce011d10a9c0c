/*
 * Main menu controller. Awake keeps the first instance as the static singleton, destroys any later
 * one and resets time to normal speed. Start initializes the ad SDK, plays the menu sound, fills
 * the counters, shows the label set for the stored language and may open the one-time rating
 * popup. The star buttons record a 1–5 choice. Set_Star uses that choice to decide whether to send
 * the player to the store, through the same guarded coroutine as Menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using RTLTMPro;
using TapsellPlusSDK;
using TapsellPlusSDK.UnifiedNativeAds;
using UnityEngine.SceneManagement;


public class MenuLoader : MonoBehaviour
{
    /// <summary>
    /// Each counter exists twice: the TextMeshProUGUI copy for language 1 and the RTLTextMeshPro
    /// copy below for language 2. UpdateText writes both, and ChangeLangActiveMenu shows one set.
    /// </summary>
    [SerializeField] private TextMeshProUGUI lvl;
    [SerializeField] private TextMeshProUGUI gem1;
    [SerializeField] private TextMeshProUGUI gem2;
    [SerializeField] private TextMeshProUGUI vip_ticket;
    [SerializeField] private RTLTextMeshPro lvl_fa;
    [SerializeField] private RTLTextMeshPro gem1_fa;
    [SerializeField] private RTLTextMeshPro gem2_fa;
    [SerializeField] private RTLTextMeshPro vip_ticket_fa;
    /// <summary>
    /// Root of the rating popup: opened by Start, hidden by Set_Star and close.
    /// </summary>
    [SerializeField] private GameObject parant;
    /// <summary>
    /// Static labels: txt1–txt5 and txt11 are shown for language 1, txt6–txt10 and txt12 for
    /// language 2.
    /// </summary>
    [SerializeField] private TextMeshProUGUI txt1;
    [SerializeField] private TextMeshProUGUI txt2;
    [SerializeField] private TextMeshProUGUI txt3;
    [SerializeField] private TextMeshProUGUI txt4;
    [SerializeField] private TextMeshProUGUI txt5;
    [SerializeField] private TextMeshProUGUI txt6;
    [SerializeField] private TextMeshProUGUI txt7;
    [SerializeField] private TextMeshProUGUI txt8;
    [SerializeField] private TextMeshProUGUI txt9;
    [SerializeField] private TextMeshProUGUI txt10;
    [SerializeField] private TextMeshProUGUI txt11;
    [SerializeField] private TextMeshProUGUI txt12;
    /// <summary>
    /// Popup texts that Start replaces when the language is 2.
    /// </summary>
    [SerializeField] private TextMeshProUGUI trt1;
    [SerializeField] private TextMeshProUGUI trt2;
    [SerializeField] private TextMeshProUGUI btn_txt;

	public static MenuLoader instance;

    /// <summary>
    /// Star count chosen in the popup. It stays 0 until a star button is pressed, and Set_Star
    /// treats 0 like 1–3.
    /// </summary>
    int selected_rate;
    /// <summary>
    /// Star images: starN activates the first N of these and hides the rest.
    /// </summary>
    [SerializeField] GameObject r1;
    [SerializeField] GameObject r2;
    [SerializeField] GameObject r3;
    [SerializeField] GameObject r4;
    [SerializeField] GameObject r5;

    private bool rateInProgress;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            // The duplicate returns right away, so only the kept instance runs the time reset.
            Destroy(this.gameObject);
            return;
        }
        // Normal speed: time scale 1 and a fixed physics step of 0.02 s, which is 50 steps per
        // second, whatever an earlier scene set.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
    }

    void Start()
    {

        TapsellPlus.initialize("YOUR_TAPSELL_PLUS_KEY");
        AudioManager.instance.Play("menuload");
        UpdateText();
        ChangeLangActiveMenu();
        // The popup opens once, only while rate status is 0 and the stored level is above 3 (e.g.
        // level 4). The status is stored as 1 right away, so later menu loads skip the popup even
        // if the player closes it without rating.
        if (SaveLoadManager.getRateStatus() == 0)
        {
            if (SaveLoadManager.getLevel() > 3)
            {
                parant.SetActive(true);
                SaveLoadManager.setRateStatus(1);
            }
        }
        int lang = SaveLoadManager.getLangStatus();
            // Language 1 keeps the popup texts from the scene; language 2 replaces them with
            // strings shaped by Fa.faConvert.
            switch (lang)
            {
                case 1:
                    break;
                case 2:
                trt1.text = Fa.faConvert("أز بازی لذت میبرید ؟");
                trt2.text = Fa.faConvert("با ستاره های پایین إمتیاز بده");
                btn_txt.text = Fa.faConvert("ثبت إمتیاز");

                break;
            }
        
    }
    /// <summary>
    /// gem2 and vip_ticket both show the blue gem count, since a VIP entry in Menu.OpenVipGame
    /// spends one blue gem.
    /// </summary>
    public void UpdateText()
    {
        lvl.text = SaveLoadManager.getLevel().ToString();
        gem1.text = SaveLoadManager.getHighScore().ToString();
        gem2.text = SaveLoadManager.getBlueGem().ToString();
        vip_ticket.text = SaveLoadManager.getBlueGem().ToString();
        lvl_fa.text = SaveLoadManager.getLevel().ToString();
        gem1_fa.text = SaveLoadManager.getHighScore().ToString();
        gem2_fa.text = SaveLoadManager.getBlueGem().ToString();
        vip_ticket_fa.text = SaveLoadManager.getBlueGem().ToString();
        Debug.Log("LEVEL:" + SaveLoadManager.getLevel().ToString());
    }
    public void ChangeLangActiveMenu()
    {
        // Hides every label first, then enables the set for the stored language; a value other
        // than 1 or 2 leaves them all hidden.
        int p = SaveLoadManager.getLangStatus();
        lvl.gameObject.SetActive(false);
        gem1.gameObject.SetActive(false);
        gem2.gameObject.SetActive(false);
        vip_ticket.gameObject.SetActive(false);
        lvl_fa.gameObject.SetActive(false);
        gem1_fa.gameObject.SetActive(false);
        gem2_fa.gameObject.SetActive(false);
        vip_ticket_fa.gameObject.SetActive(false);
        txt1.gameObject.SetActive(false);
        txt2.gameObject.SetActive(false);
        txt3.gameObject.SetActive(false);
        txt4.gameObject.SetActive(false);
        txt5.gameObject.SetActive(false);
        txt6.gameObject.SetActive(false);
        txt7.gameObject.SetActive(false);
        txt8.gameObject.SetActive(false);
        txt9.gameObject.SetActive(false);
        txt10.gameObject.SetActive(false);
        txt11.gameObject.SetActive(false);
        txt12.gameObject.SetActive(false);
        switch (p)
        {
            case 1:
                lvl.gameObject.SetActive(true);
                gem1.gameObject.SetActive(true);
                gem2.gameObject.SetActive(true);
                vip_ticket.gameObject.SetActive(true);
                txt1.gameObject.SetActive(true);
                txt2.gameObject.SetActive(true);
                txt3.gameObject.SetActive(true);
                txt4.gameObject.SetActive(true);
                txt5.gameObject.SetActive(true);
                txt11.gameObject.SetActive(true);
                break;
            case 2:
                lvl_fa.gameObject.SetActive(true);
                gem1_fa.gameObject.SetActive(true);
                gem2_fa.gameObject.SetActive(true);
                vip_ticket_fa.gameObject.SetActive(true);
                txt6.gameObject.SetActive(true);
                txt7.gameObject.SetActive(true);
                txt8.gameObject.SetActive(true);
                txt9.gameObject.SetActive(true);
                txt10.gameObject.SetActive(true);
                txt12.gameObject.SetActive(true);



                break;

        }

    }






    /// <summary>
    /// Each starN handler stores N and lights stars 1..N; for example, star3 shows r1–r3 and hides
    /// r4 and r5.
    /// </summary>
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
        // Only 4 or 5 stars lead to the store: directly by URL when RelaseFor() returns 1, and
        // through the rate coroutine otherwise. A count of 0–3 just closes the popup.
        if (selected_rate > 3)
        {
            parant.SetActive(false);
            if (SaveLoadManager.RelaseFor() == 1)
            {
                Application.OpenURL("market://details?id=com.norbefen.wball");
            }
            else
                OnRateButtonPressed();
        }
        else
            parant.SetActive(false);
    }
    public void close()
    {
        parant.SetActive(false);
    }
    public void OnRateButtonPressed()
    {
        // Ignores presses while a rate coroutine is already running.
        if (rateInProgress)
        {
            return;
        }
        StartCoroutine(GoToRatePageInMarket());
    }

    /// <summary>
    /// Same sequence as in Menu: waits 0.1 s, then builds an ACTION_EDIT intent for the app's
    /// details URI, limited to the market package. It starts the intent and resets the flag whether
    /// or not starting it threw.
    /// </summary>
    private IEnumerator GoToRatePageInMarket()
    {
        rateInProgress = true;

        yield return new WaitForSeconds(0.1f);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClassForHelper = new AndroidJavaClass("android.net.Uri");

        // Constant.ACTION_EDIT = Inteneded to view an editable data
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));

        // PackageName of the application in the app market whose rating needs to be done
        intentObject.Call<AndroidJavaObject>("setData", uriClassForHelper.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.norbefen.wball"));

        // Package name of the Bazaar market app
        intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

        try
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        catch (Exception)
        {
        }

        rateInProgress = false;
    }
}
