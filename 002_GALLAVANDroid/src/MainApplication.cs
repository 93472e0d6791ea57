/*
 * Runs once per process before any activity, including when a push arrives with no UI open. It
 * sets the core config to Android, starts push support, and subscribes to token-refresh and
 * notification-received events. Any setup failure is reported rather than thrown, so the app still
 * starts.
 */
using Android.App;
using Android.Runtime;
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.interfaces;
using CoreWSM.push;
using GALLAVAN.fenrotia;
using Plugin.PushNotification;
using System;

namespace GALLAVAN.Droid
{
    //You can specify additional application information in this attribute
    [Application]
    public class MainApplication : Application
    {
        /// <summary>
        /// Xamarin.Android needs this constructor to wrap the Java-created application instance.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            CorePerformance.Track("MainApplication OnCreate", true);
            base.OnCreate();
            CorePerformance.Initialize();
            Config.OverwriteMaster(CoreWSM.CoreDevice.Android);

            CorePerformance.Track("MainApplication OnCreate CrossPushNotification", true);
            try
            {
                CorePushStart.Start_Android();
                CorePerformance.Track("MainApplication OnCreate PushNotificationManager.Initialize", true);
                PushNotificationManager.Initialize(this, false);
                CorePerformance.Track("MainApplication OnCreate PushNotificationManager.Initialize", false);

                CrossPushNotification.Current.OnTokenRefresh += (s, p) =>
                {
                    // The event can fire before MainActivity has started CoreRun, so the config is
                    // reapplied first. Once CoreRun has started, this step is skipped.
                    if (!CoreRun.Started)
                        Config.OverwriteMaster(CoreWSM.CoreDevice.Android);
                    CoreNotification_Center.Notification_Token_CoU(p);
                };

                CrossPushNotification.Current.OnNotificationReceived += (s, p) =>
                {
                    if (!CoreRun.Started)
                        Config.OverwriteMaster(CoreWSM.CoreDevice.Android);
                    // Each received notification is handed to CoreNotification_Received, after the
                    // same config check as the token handler.
                    CoreNotification_Received.Received(p);
                };
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex, true);
            }
            CorePerformance.Track("MainApplication OnCreate CrossPushNotification", false);

            CorePerformance.Track("MainApplication OnCreate", false);
        }
    }
}
