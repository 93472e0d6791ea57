/*
 * Fills the notification interval picker with translated labels of the configured interval keys,
 * and binds the page to the shared project storage instance. Any construction failure is reported
 * to Sentry rather than thrown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Collections.Generic;

namespace GALLAVAN.ic_page
{
    public partial class pageSettingsNotification : ContentPage
    {

        /// <summary>
        /// Static, so every page instance shares it, and each new page replaces it.
        /// </summary>
        static List<string> Notification_Interval_List_Origin = new List<string>();

        internal static List<string> Notification_Interval_List { get => Notification_Interval_List_Origin; set => Notification_Interval_List_Origin = value; }

        public pageSettingsNotification()
        {


            try
            {

                CoreWSM.debug.CoreLog.debug("pageSettingsNotification initial", false);
                InitializeComponent();
                // The picker offers the translated label of each interval key.
                Notification_Interval_List = CoreWSM.config.CoreConfig.Notification_Interval_List.ConvertAll(Interval => CoreWSM.helper.Translator.Instance["Notification_Interval_" + Interval]);
                Interval_Picker.ItemsSource = Notification_Interval_List;

                BindingContext = GALLAVAN.fenrotia.ProjectViewmodel.CoreRun_Storage_Project_Instance;

            }
            catch (Exception e)
            {

                // The page is still created, but steps after the failing one are skipped, so the
                // picker or binding context may be left unset.
                CoreWSM.debug.CoreExceptionHandler.SentryException(e, true);

            }


        }


    }
}
