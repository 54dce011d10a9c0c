/*
 * Static wrappers over Unity PlayerPrefs, where each getter falls back to a fixed default when its
 * key has never been written, and RelaseFor returns a constant that decides the default language.
 * The methods share no state apart from the stored keys, so they can be called in any order and
 * from any scene. No setter calls PlayerPrefs.Save, so writes reach disk when Unity saves
 * preferences itself, such as on a normal quit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SaveLoadManager : MonoBehaviour
{
    public static int getLevel()
    {
        return PlayerPrefs.GetInt("lvl", 1);
    }
    public static void increaseLevel()
    {
        // This is a read-modify-write: with no saved level the default 1 is read, so the first
        // call stores 2.
        PlayerPrefs.SetInt("lvl", getLevel() + 1);
    }
    public static void setLevel(int lvltoset)
    {
        PlayerPrefs.SetInt("lvl", lvltoset);
    }

    public static bool hasNoAds()
    {
        // Only a stored 1 counts as true; 0 or any other value reads as false.
        return PlayerPrefs.GetInt("noAds", 0) == 1;
    }
    public static void setNoAds(int i)
    {
        PlayerPrefs.SetInt("noAds", i);
    }

    public static void setCustomLevel(int i)
    {
        PlayerPrefs.SetInt("customLevel", i);
    }
    public static int getCustomLevel()
    {
        return PlayerPrefs.GetInt("customLevel", 1);
    }

    public static void setAdminRights(int i)
    {
        PlayerPrefs.SetInt("admRights", i);
    }
    public static int getAdminRights()
    {
        // The default is 12, so isAdmin stays false until setAdminRights stores 55.
        return PlayerPrefs.GetInt("admRights", 12);
    }
    public static void setHighEndDevice(int i)
    {
        PlayerPrefs.SetInt("highEnd", i);
    }
    public static int getHighEndDevice()
    {
        return PlayerPrefs.GetInt("highEnd", 1);
    }
    
    public static bool isAdmin()
    {
        return getAdminRights() == 55;
    }

    public static void setLevelCycle(int i)
    {
        PlayerPrefs.SetInt("levelCycle", i);
    }
    public static int getLevelCycle()
    {
        // Returns -1 when the key was never written, unlike the other getters here, whose defaults
        // are 0, 1, 2 or 12.
        return PlayerPrefs.GetInt("levelCycle", -1);
    }

    public static void setHighScore(int i)
    {
        PlayerPrefs.SetInt("highscore", i);
    }
    public static int getHighScore()
    {
        return PlayerPrefs.GetInt("highscore", 0);
    }

    public static void setBlueGem(int i)
    {
        PlayerPrefs.SetInt("bluegem", i);
    }
    public static int getBlueGem()
    {
        return PlayerPrefs.GetInt("bluegem", 0);
    }

    public static void setAllTimeBest(int i)
    {
        PlayerPrefs.SetInt("atb", i);
    }
    public static int getAllTimeBest()
    {
        return PlayerPrefs.GetInt("atb", 0);
    }

    public static void setLevelOrder(string order)
    {
        PlayerPrefs.SetString("order", order);
    }
    public static string getLevelOrder()
    {
        // The comma-separated list is kept as one string and is stored and returned without
        // parsing; the long default applies only until setLevelOrder writes a value.
        return PlayerPrefs.GetString("order", "700,701,702,200,705,703,704,211,706,708,707,221,709,712,710,202,715,716,717,212,711,718,719,222,720,713,721,203,722,723,714,213,726,727,729,223,724,725,728,204,730,731,732,214,733,734,735,224,737,736,738,205,739,740,741,215,742,743,744,225,759,745,746,206,747,748,757,216,749,750,751,226,752,760,753,207,754,755,756,217,758,761,762,227,764,765,766,208,768,769,767,218,770,772,774,228,775,776,777,209,778,779,781,219,804,795,798,229,782,799,800,210,803,805,784,220,806,807,808,809,789,812,815,780,783,785,786,790,791,801,787,802,810,811,813,788,814,792,794,797,793,796");
    }

    //cache system
    public static void setRateStatus(int i)//0->rate,1->not shown,2->rated
    {
        PlayerPrefs.SetInt("rate", i);
    }
    public static int getRateStatus()
    {
        // Defaults to 0, the first code listed on setRateStatus.
        return PlayerPrefs.GetInt("rate", 0);
    }

    public static void setLastRate(int lastRate)
    {
        PlayerPrefs.SetInt("lastRateLevel",lastRate);
    }

    public static int getLastRate()
    {
        return PlayerPrefs.GetInt("lastRateLevel", 0);
    }


    //data connection system
    public static void randomizeDataLevel()
    {
        // Random.Range with int bounds excludes the upper bound, so the stored value is 0 to 99.
        PlayerPrefs.SetInt("dataLevel", Random.Range(0, 100));
    }

    public static bool isDataSource()
    {
        // True for 3, 23, 43, 63 and 83, which is 5 of the 100 possible values; before
        // randomizeDataLevel runs, the default 0 gives false.
        return (PlayerPrefs.GetInt("dataLevel", 0) % 20) == 3;
    }

    //sound and vibration

    public static void setVibrationStatus(bool b)
    {
        PlayerPrefs.SetInt("vibration", (b) ? 1 : 0);
    }
    public static bool vibrationActive()
    {
        // Defaults to on until setVibrationStatus(false) stores 0.
        return PlayerPrefs.GetInt("vibration", 1) == 1;
    }

    public static void setSoundStatus(bool b)
    {
        PlayerPrefs.SetInt("sound", (b) ? 1 : 0);
    }

    public static bool soundActive()
    {
        // Defaults to on until setSoundStatus(false) stores 0.
        return PlayerPrefs.GetInt("sound", 1) == 1;
    }

    public static void setLangStatus(int i)//1 is persian - 2 is english
    {
        PlayerPrefs.SetInt("lang", i);
    }

    public static int getLangStatus()
    {
        // The default language depends on RelaseFor; because it returns 2, an unset key reads as
        // 2.
        if(RelaseFor() == 1)
            return PlayerPrefs.GetInt("lang", 1);
        return PlayerPrefs.GetInt("lang", 2);
    }
    public static void isvipgaming(int i)
    {
        PlayerPrefs.SetInt("isvip", i);
    }
    public static int getvipgaming()
    {
        // The value is written by isvipgaming; the default is 0.
        return PlayerPrefs.GetInt("isvip", 0); 
    }

    //this function is for differet cafebazaar and bazaar
    //1 for cafe
    //2 for bazaar
    public static int RelaseFor()
    {
        // Because this is constant, the == 1 branches in getLangStatus and ratemanager.Set_Star
        // are never taken.
        return 2;
    }
}
