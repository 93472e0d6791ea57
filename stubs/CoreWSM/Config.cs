// Stand-in for the framework CoreWSM: the configuration holders that the app's fenrotia/Config.cs fills.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CoreWSM.config
{
    public static class CoreConfig
    {
        public static bool Config_Is_Overwriten = false;
        public static CoreDevice Operation_System = CoreDevice.None;
        public static int APP_Version;
        public static int App_ID;
        public static int Cache_Version_Now;
        public static string Sentry_DSN, Play_Store_Name, APP_Store_Name, App_Icon, Project_Url, Project_Contact_Mail,
            Project_Impress_Url, API_URL, API_URL_Hash, Language_Fallback = "en", Project, Release_App_Hash;
        public static List<string> Language_Possible = CoreLanguage.Language_Possible_All;
        public static Dictionary<string, object> App_Cache_Default = new Dictionary<string, object>();
        public static Assembly Project_Assembly;
        public static Lazy<System.Resources.ResourceManager> ResourceManagerProject;
        /// <summary>The interval keys a reminder can repeat in: days (D) or weeks (W).</summary>
        public static List<string> Notification_Interval_List = new List<string> { "1D", "2D", "3D", "1W", "2W" };
    }

    public static class CoreUserConfig
    {
        public static string User_Condition_Url;
        public static bool User_Newsletter_Show;
        public static Dictionary<string, Type> User_App_Cache_Sync_Possible = new Dictionary<string, Type>();
        public static List<string> Table_List_Sync_Possible = new List<string>();
    }

    public static class CoreAdsConfig
    {
        public static string Admob_Banner_AdUnitId_Android, Admob_Banner_AdUnitId_iOS, Admob_Interstitial_AdUnitId_Android, Admob_Interstitial_AdUnitId_iOS,
            InternalAds_Banner_Placement_ID_Android, InternalAds_Interstitial_Placement_ID_Android, InternalAds_Redirect_Placement_ID_Android,
            InternalAds_Banner_Placement_ID_iOS, InternalAds_Interstitial_Placement_ID_iOS, InternalAds_Redirect_Placement_ID_iOS;
    }

    public static class CorePushConfig
    {
        public static int App_Notification_List_Version_Now;
        public static string Notification_Icon;
        public static int Notification_Color, Notification_LED_Color;
        public static List<string> Notification_Type_Possible_List = new List<string>();
        public static List<string> Notification_Type_Prefilled_List = new List<string>();
        public static List<string> Notification_Type_With_Interval_List = new List<string>();
        public static string Notification_ID_Global = "general";
    }

    public static class CoreBillingConfig
    {
        public static bool Billing_Android_Allowed, Billing_IOS_Allowed;
        public static List<string> No_Ads_Billing_ID_Android_List, No_Ads_Billing_ID_iOS_List;
        public static string No_Ads_Billing_ID_Android_Preferred, No_Ads_Billing_ID_iOS_Preferred;
    }
}
