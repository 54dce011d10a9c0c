/*
 * Shows t1 and hides t2 when the stored language is 1, and the reverse when it is 2; any other
 * value leaves both as set in the scene.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class helptranslator : MonoBehaviour
{
    [SerializeField] private GameObject t1;
    [SerializeField] private GameObject t2;
    void Start()
    {
        int lang = SaveLoadManager.getLangStatus();
        switch (lang)
        {
            case 1:
                t1.gameObject.SetActive(true);
                t2.gameObject.SetActive(false);
                break;
            case 2:
                t2.gameObject.SetActive(true);
                t1.gameObject.SetActive(false);
                break;

        }
    }
}
