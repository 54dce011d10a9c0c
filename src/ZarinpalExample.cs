/*
 * Sells score and gem packs through an external web payment flow. Purchase makes a random code,
 * shows a waiting panel, remembers the product and the code, and opens the payment page in the
 * browser with both as query parameters. CheckThatAction later sends the code to the server and
 * hides the panel. When the reply body is exactly "1", it calls PurchaseSucceed, which adds that
 * product's amount to the saved high score or blue gems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TapsellPlusSDK;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;


public class ZarinpalExample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI TextLog;
    [SerializeField]
    private GameObject panel;

    /// <summary>
    /// Product id and code of the latest Purchase; a second Purchase before a check overwrites
    /// both.
    /// </summary>
    private string selected;
    private int selectRan;

    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// An id that matches none of the branches changes nothing.
    /// </summary>
    private void PurchaseSucceed(string productID)
    {
        if (productID == "1")
        {
            SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 350);
        }
        else if (productID == "2")
        {
            SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 3500);
        }
        else if (productID == "3")
        {
            SaveLoadManager.setHighScore(SaveLoadManager.getHighScore() + 8000);
        }
        else if (productID == "11")
        {
            SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 1);
        }
        else if (productID == "12")
        {
            SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 5);
        }
        else if (productID == "13")
        {
            SaveLoadManager.setBlueGem(SaveLoadManager.getBlueGem() + 25);
        }
    }


    public void BuyD1()
    {
        Purchase("1");
    }
    public void BuyD2()
    {
        Purchase("2");
    }
    public void BuyD3()
    {
        Purchase("3");
    }
    public void BuyB1()
    {
        Purchase("11");
    }
    public void BuyB2()
    {
        Purchase("12");
    }
    public void BuyB3()
    {
        Purchase("13");
    }


    public void Purchase(string m_amount)
    {
        int no;
        using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            // The remainder lies in 0..9998999, so no ranges from 999 to 9999998.
            no = 999 + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(9999999 - 999));
        }

        // Requires an AudioManager in the scene, because FindObjectOfType returns null otherwise
        // and this call throws.
        FindObjectOfType<AudioManager>().Play("click");

        panel.gameObject.SetActive(true);
        selected = m_amount;
        selectRan = no;
        Application.OpenURL("http://payments.example/wballgame/ru/index.php?p1="+no+"&p2="+m_amount);
    }

    public void CheckThatAction()
    {
        StartCoroutine(GetText());
    }

    //debug
    private void Log(string log)
    {

        TextLog.text = log;
    }
    private void LogError(string error)
    {
        TextLog.text = error;
    }

    IEnumerator GetText()
    {
        // Uses selectRan, so CheckThatAction must follow Purchase; before any purchase it sends 0.
        UnityWebRequest www = UnityWebRequest.Get("http://payments.example/wballgame/ru/ad.php?p1="+selectRan);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            panel.gameObject.SetActive(false);
        }
        else
        {
            // The panel is hidden on both paths, and any body other than exactly "1" grants
            // nothing.
            panel.gameObject.SetActive(false);
            // Show results as text
            Debug.Log(www.downloadHandler.text);
            if (www.downloadHandler.text == "1")
            {
                PurchaseSucceed(selected);
            }
        }
    }
}
