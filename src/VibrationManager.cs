/*
 * Gates haptic feedback. It returns at once when vibration is off in the saved settings, then
 * reads Android's SDK_INT. On API level 24 or lower it drops LightImpact and Warning requests, and
 * it passes every other request to MMVibrationManager.Haptic.
 */
using UnityEngine;

public class VibrationManager : MonoBehaviour
{
    public static void Vibrate(HapticTypes type)
    {
        if (!SaveLoadManager.vibrationActive())
        {
            return;
        }
        bool haveVibrator = false;
        using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            if (version.GetStatic<int>("SDK_INT") > 24)
            {
                haveVibrator = true;
            }
        }
        if (!haveVibrator)
        {
            if (type == HapticTypes.LightImpact || type == HapticTypes.Warning)
            {
                return;
            }
        }
        MMVibrationManager.Haptic(type);
    }
}
