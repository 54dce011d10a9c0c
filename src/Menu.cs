/*
 * Button handlers for the menu scenes. Most handlers first play the "click" sound on the
 * AudioManager found in the scene and a selection haptic. They then load a scene by build index,
 * flip a setting stored through SaveLoadManager, or open an external page. After a stored setting
 * changes, SetLoader.singleton is told to refresh, and game flow goes through
 * GameManager.singleton. Store rating runs as a coroutine, and the rateInProgress flag keeps it to
 * one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;



public class Menu : MonoBehaviour
{
    /// <summary>
    /// True from the start of GoToRatePageInMarket until it finishes, so presses during its 0.1 s
    /// wait are ignored.
    /// </summary>
    private bool rateInProgress;
    public void PlayGame()
    {
        Debug.Log("PlayGame click");
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        GameManager.singleton.RestartGame();
    }

    public void Mark()
    {
        rus();
    }
    public void Diamond1()
    {
        // Next(999, 9999999) gives 999 to 9999998, which is sent as a query value so each opened
        // page gets a different number.
        int count = new System.Random().Next(999, 9999999);
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        Application.OpenURL("https://rewards.example/questionapp/ru/index.php?p1=" + count + "&p2=1");
    }
    public void OpenMenu()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        SceneManager.LoadScene(1);
    }
    public void OpenGame()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        SceneManager.LoadScene(2);
    }
    public void OpenVipGame()
    {

        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        // Entry costs one blue gem. With 3 gems the count becomes 2, the VIP flag is stored as 1
        // for the game scene to read, and scene 2 loads. With 0 gems, scene 4 opens through
        // OpenToy, which plays the click and haptic a second time.
        if (SaveLoadManager.getBlueGem() >= 1)
        {
            SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() - 1);
            SaveLoadManager.isvipgaming(1);
            SceneManager.LoadScene(2);
        }
        else
            OpenToy();

    }
    public void OpenSettings()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        SceneManager.LoadScene(3);
    }
    public void OpenToy()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        SceneManager.LoadScene(4);
    }
    public void ChangeSound()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        // The stored flag is flipped first, and only then is SetLoader.singleton.ChangeSound
        // called.
        if (SaveLoadManager.soundActive())
        {
            SaveLoadManager.setSoundStatus(false);
        }
        else
            SaveLoadManager.setSoundStatus(true);
        SetLoader.singleton.ChangeSound();
    }
    public void ChangeLang()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        int p = SaveLoadManager.getLangStatus();
        // Cycles the stored language 1 → 2 → 1. From 2, p becomes 3, which exceeds 2 and wraps to
        // 1. A stored 0 becomes 1, and any value above 2 also resets to 1.
        p++;
        if (p > 2)
        {
            p = 1;
            SaveLoadManager.setLangStatus(p);
        }
        else
        {
            SaveLoadManager.setLangStatus(p);
        }
        SetLoader.singleton.ChangeLangActive();
    }


    public void rus()
    {
        int count = new System.Random().Next(999, 9999999);
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        // A RelaseFor() result of 1 opens the store page by URL at once; any other value goes
        // through the guarded rate coroutine.
        if (SaveLoadManager.RelaseFor() == 1)
        {
            Application.OpenURL("market://details?id=com.norbefen.wball");
        }
        else
            OnRateButtonPressed();
    }
    public void devpage()
    {
        FindObjectOfType<AudioManager>().Play("click");
        MMVibrationManager.Haptic(HapticTypes.Selection);
        // When RelaseFor() returns 1 nothing opens; only the sound and haptic run.
        if (SaveLoadManager.RelaseFor() != 1)
            Application.OpenURL("bazaar://collection?slug=by_author&aid=DEVELOPER_ID");
    }
    public void NextLevel()
    {
        // Skipping a level spends 150 from the stored high score. With 200 it drops to 50 and the
        // game ends as a win; under 150 only the "error" sound plays, with no haptic.
        if (SaveLoadManager.getHighScore() >= 150)
        {
            FindObjectOfType<AudioManager>().Play("usecoin");
            MMVibrationManager.Haptic(HapticTypes.Selection);
            SaveLoadManager.setHighScore((SaveLoadManager.getHighScore() - 150));
            GameManager.singleton.EndGame(true);
        }
        else
            FindObjectOfType<AudioManager>().Play("error");
    }

    public void ShareTXT()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Builds a plain-text ACTION_SEND intent through JNI and starts it from the Unity player's
        // current activity; the shared link depends on RelaseFor().
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Hi My Friend");
        if (SaveLoadManager.RelaseFor() == 1)
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Check out This Amazing Game : " + "https://play.google.com/store/apps/details?id=com.norbefen.wball");
        else
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Check out This Amazing Game : " + "https://cafebazaar.ir/app/com.norbefen.wball/");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        MMVibrationManager.Haptic(HapticTypes.Selection);
        FindObjectOfType<AudioManager>().Play("click");
    }



    public void OnRateButtonPressed()
    {
        if (rateInProgress)
        {
            return;
        }
        StartCoroutine(GoToRatePageInMarket());
    }

    /// <summary>
    /// Waits 0.1 s, then builds an ACTION_EDIT intent whose data is the app's details URI. The
    /// intent is limited to the market package set below and started from the current activity.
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

        // An exception from starting the activity is caught, so the flag below is still reset.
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
