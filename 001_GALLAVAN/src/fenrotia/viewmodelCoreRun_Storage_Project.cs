/*
 * Exposes project app settings as typed properties that read from the CoreRun store and write
 * through the base class's Set_Value or Set_Interval_Selection. Selected IDs and notification
 * switches pass straight through. Notification hours are stored as "HH:mm" strings and converted
 * to and from TimeSpan. The motivation interval getter resets an unlisted stored code to "1D"
 * before returning its translated label.
 */
using System;
using System.Globalization;
using CoreWSM.viewmodel;
using CoreWSM.helper;
using CoreWSM.config;
using Xamarin.Essentials;
using Xamarin.Forms;
using CoreWSM;


namespace GALLAVAN.fenrotia
{
    public class viewmodelCoreRun_Storage_Project : viewmodelCoreRun_Storage
	{
        #region Properties

        public Int32 App_Cache_Data_Try_ID_Selected
        {
            get { return CoreRun.Get<Int32>("Try_ID_Selected"); }
            set { Set_Value("Try_ID_Selected", value); }
        }

        public Int32 App_Cache_Data_Person_ID_Selected
        {
            get { return CoreRun.Get<Int32>("Person_ID_Selected"); }
            set { Set_Value("Person_ID_Selected", value); }
        }

        public Boolean App_Cache_Data_Notification_Motivation
        {
            get { return CoreRun.Get<Boolean>("Notification_Motivation"); }
            set { Set_Value("Notification_Motivation", value); }
        }

        public string App_Cache_Data_Notification_Interval_Motivation
        {
            get
            {
                // An unlisted stored code is overwritten with "1D", so the translation lookup
                // below always gets a listed key.
                if (!CoreConfig.Notification_Interval_List.Contains(CoreRun.Get<string>("Notification_Interval_Motivation")))
                {
                    CoreRun.Save("Notification_Interval_Motivation", "1D");
                }
                // Returns the translated label, not the raw code; a stored "1D" looks up
                // "Notification_Interval_1D".
                return Translator.Instance["Notification_Interval_" + CoreRun.Get<string>("Notification_Interval_Motivation")];
            }
            set
            {
                Set_Interval_Selection("Notification_Interval_Motivation", value);
            }
        }

        public TimeSpan App_Cache_Data_Notification_Hour_Motivation
        {
            // Appending ":00" turns a stored "07:30" into "07:30:00", which parses as 7 h 30 min.
            get { return TimeSpan.Parse(CoreRun.Get<string>("Notification_Hour_Motivation") + ":00", new CultureInfo("de-DE")); }
            // Adding the span to today's midnight and formatting "HH:mm" keeps only hours and
            // minutes, so 7:30:45 is stored as "07:30".
            set { Set_Value("Notification_Hour_Motivation", (DateTime.Today + value).ToString("HH:mm")); }
        }

        public Boolean App_Cache_Data_Notification_Progress
        {
            get { return CoreRun.Get<Boolean>("Notification_Progress"); }
            set { Set_Value("Notification_Progress", value); }
        }

        public TimeSpan App_Cache_Data_Notification_Hour_Progress
        {
            get { return TimeSpan.Parse(CoreRun.Get<string>("Notification_Hour_Progress") + ":00", new CultureInfo("de-DE")); }
            set { Set_Value("Notification_Hour_Progress", (DateTime.Today + value).ToString("HH:mm")); }
        }
        #endregion Properties
    
	}
}
