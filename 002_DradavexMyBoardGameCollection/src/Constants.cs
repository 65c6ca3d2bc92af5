/*
 * Holds shared app-wide values: a tiny text size that depends on the platform, plus fixed strings
 * for login, notification and refresh keys and the primary color.
 */
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection
{
    public static class Constants
    {
        /// <summary>
        /// Returns 9 on iOS and 12 on every other platform, checked again on each access.
        /// </summary>
        public static double TextSizeTiny
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return 9;
                }
                return 12;
            }
        }

        public static string MSG_LOGIN_COMPLETE = "LoginComplete";
        public static string LOGIN_RETURN_URI_SCHEME = "myboardgamecollection://easyauth.callback";
        public static string MSG_DEVICE_NOTIFY_REG_COMPLETE = "DeviceNotifyRegComplete";
        public static string DatabaseRefresh = "DatabaseRefresh";
        public static string PrimaryColorInHex = "#08545c";
    }
}
