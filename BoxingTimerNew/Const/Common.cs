/*
 * String keys, ad and billing identifiers and one flag, all compile-time constants.
 */
namespace BoxingTimerNew.Const
{
    public static class Common
    {
        public const string CurrentTimerId = "CurrentTimerId";
        public const string IsNoAdv = "IsNoAdv";
        public const string DateInstall = "DateInstall";

        public const string AdMobGoogleId = "YOUR_ADMOB_AD_UNIT_ID";
        public const string GoogleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        public const string RemoveAdvProductId = "remove.admob";
        /// <summary>
        /// Being const, this false value is copied into any code that reads it when that code is
        /// compiled.
        /// </summary>
        public const bool IsAdvVisisble = false;


    }
}
