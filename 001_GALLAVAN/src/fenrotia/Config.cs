using CoreWSM;
using CoreWSM.config;
using CoreWSM.helper;
using GALLAVAN.ic_db;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace GALLAVAN.fenrotia
{
    public class Config
    {
        //Overwrites Variables inside the default Config like it should be made in higher level overwrites!
        public static void OverwriteMaster(CoreDevice Operation_System = CoreDevice.None)
        {
            // Logged before the guard, so repeated calls still leave a log line.
            CoreWSM.debug.CoreLog.debug("Config Overwrite Master Config_Is_Overwriten " + CoreConfig.Config_Is_Overwriten, false);
            // Only the first call applies settings. The flag is set before any of them, so later
            // calls change nothing even if this run stopped partway.
            if (CoreConfig.Config_Is_Overwriten == false)
            {
                CoreConfig.Config_Is_Overwriten = true;
                // CoreDevice.None means detect from Device.RuntimePlatform. On a platform other
                // than Android or iOS, Operation_System is left as it was. Any other argument wins
                // over detection.
                if (Operation_System == CoreDevice.None)
                {
                    //Operating System
                    if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                    {
                        CoreConfig.Operation_System = CoreDevice.Android;
                    }
                    if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    {
                        CoreConfig.Operation_System = CoreDevice.iOS;
                    }
                }
                else
                {
                    CoreConfig.Operation_System = Operation_System;
                }
                CoreWSM.debug.CoreLog.debug("Operation_System " + CoreConfig.Operation_System, false);

                //App Version
                CoreConfig.APP_Version = 1020;
                CoreConfig.Sentry_DSN = "YOUR_SENTRY_DSN";
                CoreConfig.Play_Store_Name = "YOUR_PLAY_STORE_APP_ID";
                CoreConfig.APP_Store_Name = "YOUR_APP_STORE_APP_ID";
                
                // App Icon - to add image move the image to platform folders
                CoreConfig.App_Icon = "qs_launcher_icon.png";

                // Project and separat Domains
                CoreConfig.Project_Url = "https://www.app-project.example/";
                CoreConfig.Project_Contact_Mail = "app@app-project.example"; // Contact Mail for local error send, we open/prefil a mail client to send
                CoreConfig.Project_Impress_Url = "https://www.sister-app.example/de/contact.html";
                
                // App-Server & Webpage- For Support use https
                CoreConfig.API_URL = "https://appv2.app-project.example/1.0/";
                CoreConfig.API_URL_Hash = "YOUR_API_URL_HASH";

                // Language
                CoreConfig.Language_Fallback = "en"; //If user uses an unknown Language, which we want to fall back
                CoreConfig.Language_Possible = CoreLanguage.Language_Possible_All; //Which Languages are possible to select from the User

                // Cache
                CoreConfig.Cache_Version_Now = 2; //If new Default Values become added, we increase this and every App will load and resave the Cache again
                // Each value is boxed with its own type, e.g. Try_ID_Selected is an int 0.
                // Language_Selected is read from the current culture once, when this runs, as a
                // two-letter code such as "en".
                CoreConfig.App_Cache_Default = new Dictionary<string, object>
                {
                    //Ads allowed display
                    { "Ads_Allowed_Show", true },
                    //User reached First Setup and will not be redirect again to it
                    {"First_Setup_Finish", false },
                    //Notifications enabled / Disabled
                    {"Notification_Show_General", true },
                    {"Mobile_Device_ID", 0 },
                    {"Mobile_Device_Language", "EN" },
                    //Commercial or not add Cookies, targeting, analytics
                    {"Mobile_Device_Allowed_Commercial", true },
                    //Notification Silence mode
                    {"Notification_Silence", false },
                    //Notification Vibrate mode
                    {"Notification_Vibrate", true },
                    {"Notification_LED", true },
                    //Which Language should we use for a fallback while we are offline or server was unauthorized
                    {"Language_Selected", CultureInfo.CurrentCulture.TwoLetterISOLanguageName },
                    {"StatsSelectedField", "UserBMI" },
                    {"Try_ID_Selected", 0 },
                    //Push Notifications
                    { "Notification_Motivation", true },
                    { "Notification_Interval_Motivation", "1D" },
                    { "Notification_Hour_Motivation", "10:00" },
                    { "Notification_Motivation_Last_Sync_DateTime", DateTime.MinValue },
                    { "Notification_Progress", false },
                    { "Notification_Hour_Progress", "10:00" },
                    { "Notification_Progress_Last_Sync_DateTime", DateTime.MinValue }
                };
                // GetExecutingAssembly returns the assembly holding this class, and the resource
                // base name must match the path of AppResources inside it. Lazy delays building
                // the ResourceManager until its first use.
                CoreConfig.Project_Assembly = Assembly.GetExecutingAssembly();
                CoreConfig.ResourceManagerProject = new Lazy<System.Resources.ResourceManager>(
                    () => new System.Resources.ResourceManager("GALLAVAN.Resources.AppResources", CoreConfig.Project_Assembly)
                );

                // Database Settings
                CoreDB.DB_Connection_Run_In_Task = false;
                CoreDB.DB_Name = "smoking.db3";
                CoreDB.DB_Version_Now = 16; //If we add modify the database or add new Tables we increase this number will call CreateMissingTables and save the new version
                // Keys must equal the Table names on the classes, e.g. "diary_stat_list" on
                // table_diary_stat_list. Adding a table needs an entry here and a higher
                // DB_Version_Now.
                CoreDB.App_Databases = new Dictionary<string, Type>
                {
                    {"diary_list", typeof(table_diary_list)},
                    {"diary_stat_list", typeof(table_diary_stat_list)},
                    {"person_list", typeof(table_person_list)},
                    {"try_list", typeof(table_try_list)}
                }; //To Create Missing Tables while upgrade and then App Version number increase
                // Empty, so no table is treated as prefilled.
                CoreDB.App_Databases_Prefilled = new List<string>(); //Databases they are prefilled, so they does not need to be synchronized
                               
                // User Setup
                CoreUserConfig.User_Condition_Url = "https://www.app-project.example/de/privacy.html";
                CoreUserConfig.User_Newsletter_Show = true; // Should we show a newsletter, this is used by extended supports. User subscribe apps newsletter
                // Keep a key's type here equal to the type of its value in App_Cache_Default, e.g.
                // bool for Ads_Allowed_Show.
                CoreUserConfig.User_App_Cache_Sync_Possible = new Dictionary<string, Type> 
                { 
                    {"Ads_Allowed_Show", typeof(bool) },
                    {"Notification_Show_General", typeof(bool) },
                    {"StatsSelectedField", typeof(string) },
                    {"Mobile_Device_Allowed_Commercial", typeof(bool) },
                    {"Notification_Silence", typeof(bool) },
                    {"Notification_Vibrate", typeof(bool) },
                    {"Notification_LED", typeof(bool) },
                    {"Language_Selected", typeof(string) },
                    {"First_Setup_Finish", typeof(bool) },
                    { "Notification_Motivation", typeof(bool)},
                    { "Notification_Interval_Motivation", typeof(string) },
                    { "Notification_Hour_Motivation", typeof(string) }
                };
                CoreUserConfig.Table_List_Sync_Possible = new List<string>
                {
                    //Database Tables whichs script can be invoked remote and is allowed to proceed
                    "person_list", "diary_list", "try_list"
                };
                               
                // Admob / Google Ads publisher Id          
                CoreAdsConfig.Admob_Banner_AdUnitId_Android = "YOUR_ADMOB_BANNER_AD_UNIT_ID_ANDROID";
                CoreAdsConfig.Admob_Interstitial_AdUnitId_Android = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID_ANDROID";
                CoreAdsConfig.Admob_Banner_AdUnitId_iOS = "YOUR_ADMOB_BANNER_AD_UNIT_ID_IOS";
                CoreAdsConfig.Admob_Interstitial_AdUnitId_iOS = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID_IOS";
                // Internal Ads publisher Id          
                CoreAdsConfig.InternalAds_Banner_Placement_ID_Android = "YOUR_INTERNAL_ADS_BANNER_PLACEMENT_ID_ANDROID";
                CoreAdsConfig.InternalAds_Interstitial_Placement_ID_Android = "YOUR_INTERNAL_ADS_INTERSTITIAL_PLACEMENT_ID_ANDROID";
                CoreAdsConfig.InternalAds_Redirect_Placement_ID_Android = "YOUR_INTERNAL_ADS_REDIRECT_PLACEMENT_ID_ANDROID";
                CoreAdsConfig.InternalAds_Banner_Placement_ID_iOS = "YOUR_INTERNAL_ADS_BANNER_PLACEMENT_ID_IOS";
                CoreAdsConfig.InternalAds_Interstitial_Placement_ID_iOS = "YOUR_INTERNAL_ADS_INTERSTITIAL_PLACEMENT_ID_IOS";
                CoreAdsConfig.InternalAds_Redirect_Placement_ID_iOS = "YOUR_INTERNAL_ADS_REDIRECT_PLACEMENT_ID_IOS";

                // Push notifications
                CorePushConfig.App_Notification_List_Version_Now = 1;
                CorePushConfig.Notification_Icon = "notification_icon";
                // ToArgb packs alpha, red, green and blue into one int. Opaque red is 0xFFFF0000,
                // which is -65536 as a signed int.
                CorePushConfig.Notification_Color = Color.Red.ToArgb();
                CorePushConfig.Notification_LED_Color = Color.Red.ToArgb();
                CorePushConfig.Notification_Type_Possible_List = new List<string>
                {
                    "Motivation", "Progress"
                }; // Defines for Queue on display between this types
                // Empty, so no notification type is prefilled.
                CorePushConfig.Notification_Type_Prefilled_List = new List<string>
                {

                }; // those types of notifications will be prefilled instantly, after update or if they are missing
                // Holds the same two types as Notification_Type_Possible_List.
                CorePushConfig.Notification_Type_With_Interval_List = new List<string>
                {
                    "Motivation", "Progress"
                }; // on this types use the notification interval
                               
                // ExtendedSupport
                CoreConfig.Project = "QS";

                //App_ID
                CoreConfig.App_ID = 12;

                // Release Secret
                CoreConfig.Release_App_Hash = "YOUR_RELEASE_APP_HASH";

                // Billing Settings                
                CoreBillingConfig.Billing_Android_Allowed = true;
                CoreBillingConfig.No_Ads_Billing_ID_Android_List = new List<string>
                {
                    "com.smoking.quitstop.noads1"
                };
                // The preferred ID is the only entry in the list above, and iOS below uses the
                // same one.
                CoreBillingConfig.No_Ads_Billing_ID_Android_Preferred = "com.smoking.quitstop.noads1";

                // Apple IAP
                CoreBillingConfig.Billing_IOS_Allowed = true;
                CoreBillingConfig.No_Ads_Billing_ID_iOS_List = new List<string>
                {
                    "com.smoking.quitstop.noads1"
                };
                CoreBillingConfig.No_Ads_Billing_ID_iOS_Preferred = "com.smoking.quitstop.noads1";
            }
        }
    }
}
