/*
 * Integer constants for placement gravity and banner sizes, plus a serializable error record that
 * holds a message and a zone id.
 */
namespace TapsellPlusSDK
{
    public class Gravity
    {
        public static int TOP = 1;
        public static int BOTTOM = 2;
        public static int LEFT = 3;
        public static int RIGHT = 4;
        public static int CENTER = 5;
    }

    public class BannerType
    {
        /// <summary>
        /// Each name gives a banner size as width x height, numbered 1 to 6.
        /// </summary>
        public static int BANNER_320x50 = 1;
        public static int BANNER_320x100 = 2;
        public static int BANNER_250x250 = 3;
        public static int BANNER_300x250 = 4;
        public static int BANNER_468x60 = 5;
        public static int BANNER_728x90 = 6;
    }
    [System.Serializable]
    public class TapsellError
    {
        public string message;
        public string zoneId;
    }
}
