/*
 * Keeps the first instance as a static singleton and, at Start, shows the sound icon and language
 * texts that match the saved settings. ChangeSound and ChangeLangActive can be called again after
 * a setting changes to refresh these objects.
 */
using UnityEngine;

public class SetLoader : MonoBehaviour
{
    [SerializeField]
    private GameObject soundicon1, soundicon2;

    [SerializeField]
    private GameObject t1, t2, t3, t4, t5, t6, t7, t8;

    public static SetLoader singleton;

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
    private void Start()
    {
        ChangeSound();
        ChangeLangActive();
    }
    public void ChangeSound()
    {
        // soundicon1 is shown when sound is on and soundicon2 when it is off, so exactly one of
        // them is active.
        if (SaveLoadManager.soundActive())
        {
            soundicon1.gameObject.SetActive(true);
            soundicon2.gameObject.SetActive(false);
        }
        else
        {
            soundicon1.gameObject.SetActive(false);
            soundicon2.gameObject.SetActive(true);
        }

    }

    public void ChangeLangActive()
    {
        int t = SaveLoadManager.getLangStatus();
        t1.gameObject.SetActive(false);
        t2.gameObject.SetActive(false);
        t3.gameObject.SetActive(false);
        t4.gameObject.SetActive(false);
        t5.gameObject.SetActive(false);
        t6.gameObject.SetActive(false);
        t7.gameObject.SetActive(false);
        t8.gameObject.SetActive(false);
        // All eight objects are hidden first, so a language value other than 1 or 2 leaves none of
        // them shown.
        switch (t)
        {
            case 1:
                t1.gameObject.SetActive(true);
                t2.gameObject.SetActive(true);
                t3.gameObject.SetActive(true);
                t4.gameObject.SetActive(true);
                break;
            case 2:
                t5.gameObject.SetActive(true);
                t6.gameObject.SetActive(true);
                t7.gameObject.SetActive(true);
                t8.gameObject.SetActive(true);
                break;
        }
    }
}
