// Stand-in for Nice Vibrations: there is no vibration motor here, so a haptic is logged.
using UnityEngine;

public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact }

public static class MMVibrationManager
{
    public static void Haptic(HapticTypes type) => Debug.Log("haptic: " + type);
}
