/*
 * Picks and instantiates the level prefab for the game scene from stored progress. Level 1 loads
 * its prefab with the help texts shown and is checked before the VIP flag. A stored VIP flag
 * spawns the vipgame object instead, hides the level labels and clears the flag so it lasts one
 * load. Levels up to 170 load their own prefab from Resources; later levels reuse a random prefab
 * kept per level in PlayerPrefs.
 */
using RTLTMPro;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class lvl_load : MonoBehaviour
{
    public GameObject HelpTextes;
    public GameObject vipgame;
    [SerializeField] private TextMeshPro TextLevelNumber;
    [SerializeField] private TextMeshProUGUI lvl_txt1;
    [SerializeField] private TextMeshProUGUI lvl_txt2;
    void Start()
    {
        if (SaveLoadManager.getLevel() == 1)
        {
            HelpTextes.SetActive(true);
            GameObject level = Resources.Load("complatelevel/lvl1") as GameObject;
            Instantiate(level, level.transform.position, Quaternion.identity);

            return;
        }
        else if (SaveLoadManager.getvipgaming() == 1)
        {
            Instantiate(vipgame, vipgame.transform.position, Quaternion.identity);
            HelpTextes.SetActive(false);
            vipgame.SetActive(true);
            lvl_txt1.gameObject.SetActive(false);
            lvl_txt2.gameObject.SetActive(false);
            TextLevelNumber.gameObject.SetActive(false);
            SaveLoadManager.isvipgaming(0);

            return;
        }
        else
            HelpTextes.SetActive(false);
        vipgame.SetActive(false);
        if (SaveLoadManager.getLevel() <= 170)
        {
            GameObject level = Resources.Load("complatelevel/lvl" + SaveLoadManager.getLevel()) as GameObject;
            Instantiate(level, level.transform.position, Quaternion.identity);
        }
        else
        {
            // Example: at level 200 with no "grl200" key, Next(30, 169) picks from 30–168, say 57.
            // That value is stored, so every later load of level 200 gets lvl57. A stored 0 means
            // unset, since picks start at 30.
            int savedLevel = PlayerPrefs.GetInt("grl" + SaveLoadManager.getLevel(), 0);
            int lvl;
            if (savedLevel != 0)
                lvl = savedLevel;
            else
            {
                System.Random random = new System.Random();
                lvl = random.Next(30, 169);
                PlayerPrefs.SetInt("grl" + SaveLoadManager.getLevel(), lvl);
            }

            GameObject level = Resources.Load("complatelevel/lvl" + lvl) as GameObject;
            Instantiate(level, level.transform.position, Quaternion.identity);
        }



    }
}
