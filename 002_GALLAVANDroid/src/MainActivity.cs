/*
 * Hosts the Xamarin.Forms app on Android. OnCreate switches the core config to Android and wraps
 * each setup step in paired timing calls. It initializes Essentials, Forms and Forms9Patch,
 * attaches process-wide exception handlers, starts the core runtime once, loads App, and hands the
 * launch intent to the push and local notification libraries. OnDestroy detaches the handlers
 * again. Later intents, back presses, permission results and activity results are forwarded to the
 * same libraries.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Content;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Plugin.LocalNotification;
using Plugin.PushNotification;
using AndroidX.AppCompat.App;
using GALLAVAN.fenrotia;
using CoreWSM.debug;
using CoreWSM;

namespace GALLAVAN.Droid
{
    /// <summary>
    /// With SingleTask, an intent sent to an existing instance arrives through OnNewIntent instead
    /// of a new OnCreate. Declaring ScreenSize and Orientation changes means rotation does not
    /// recreate the activity.
    /// </summary>
    [Activity(Icon = "@mipmap/qs_launcher", Theme = "@style/MainTheme", Exported = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleTask)]

    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // This is the first step, so every later call here runs with the config already set to
            // Android, matching MainApplication.OnCreate.
            Config.OverwriteMaster(CoreWSM.CoreDevice.Android);
            // Each Track call with true is closed by a Track call with false under the identical
            // label string.
            CorePerformance.Track("Full Application", true);

            // These are set before base.OnCreate and LoadApplication, which use them for the tab
            // bar and toolbar layouts.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            try
            {
                CorePerformance.Track("MainActivity OnCreate Essentials", true);
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                CorePerformance.Track("MainActivity OnCreate Essentials", false);

                CorePerformance.Track("MainActivity OnCreate Forms", true);
                // Forms flags must be set before Forms.Init is called.
                Xamarin.Forms.Forms.SetFlags(new[] { "Brush_Experimental" });
                Xamarin.Forms.Forms.Init(this, savedInstanceState);
                AiForms.Renderers.Droid.SettingsViewInit.Init();
                CorePerformance.Track("MainActivity OnCreate Forms", false);

                CorePerformance.Track("MainActivity OnCreate Forms9Patch", true);
                Forms9Patch.Droid.Settings.Initialize(this);
                CorePerformance.Track("MainActivity OnCreate Forms9Patch", false);
                // These attach to process-wide events that outlive the activity, and OnDestroy
                // removes the same three.
                AppDomain.CurrentDomain.UnhandledException += CoreExceptionHandler.CurrentDomainOnUnhandledException;
                TaskScheduler.UnobservedTaskException += CoreExceptionHandler.TaskSchedulerOnUnobservedTaskException;
                AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;

                LocalNotificationCenter.MainActivity = this;

                CorePerformance.Track("MainActivity OnCreate CoreWSM", true);
                // The Started check keeps a recreated activity in the same process from building a
                // second CoreRun. The new instance is discarded, so only its constructor's effects
                // matter.
                if (!CoreRun.Started)
                {
                    new CoreRun();
                }
                CorePerformance.Track("MainActivity OnCreate CoreWSM", false);

                CoreAdsHelper.Start();

                CorePerformance.Track("MainActivity OnCreate LoadApplication", true);
                LoadApplication(new App());
                CorePerformance.Track("MainActivity OnCreate LoadApplication", false);

                CorePerformance.Track("MainActivity PushNotificationManager.ProcessIntent", true);
                // The launch intent is processed after LoadApplication, so handlers run with the
                // Forms App loaded. Local notifications are notified after push here, the reverse
                // of OnNewIntent.
                PushNotificationManager.ProcessIntent(this, Intent, true);
                CorePerformance.Track("MainActivity PushNotificationManager.ProcessIntent", false);

                LocalNotificationCenter.NotifyNotificationTapped(Intent);
            }
            catch (Exception ex)
            {
                // A failure skips every remaining step and leaves that step's timer open.
                // Execution still falls through to close "Full Application".
                CoreExceptionHandler.SentryException(ex, true);
            }
            CorePerformance.Track("Full Application", false);
            CorePerformance.Performance_Complete();
        }

        protected override void OnDestroy()
        {
            // Removes what OnCreate added to the process-wide events, so a recreated activity
            // does not add them twice and this one can be released.
            AppDomain.CurrentDomain.UnhandledException -= CoreExceptionHandler.CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException -= CoreExceptionHandler.TaskSchedulerOnUnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironment_UnhandledExceptionRaiser;
            base.OnDestroy();
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            // This only logs and leaves Handled unset, so Android's default handling of the
            // exception continues.
            CoreLog.debug("CoreExceptionHandler AndroidEnvironment_UnhandledExceptionRaiser");
        }

        protected override void OnNewIntent(Intent intent)
        {
            CoreLog.debugJSON("MainActivity OnNewIntent", intent);
            try
            {
                // Later intents for the running instance go through the same notification handlers
                // as the launch intent, with errors reported instead of thrown.
                LocalNotificationCenter.NotifyNotificationTapped(intent);
                PushNotificationManager.ProcessIntent(this, intent, true);
                base.OnNewIntent(intent);
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex, true);
            }
        }

        public override void OnBackPressed()
        {
            // Default back navigation happens only when CoreLayer invokes this callback.
            CoreLayer.SendBackPressed(() => base.OnBackPressed());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Xamarin.Essentials needs this result forwarded to complete its pending permission
            // requests.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            CoreLog.debug("MainActivity OnActivityResult " + requestCode.ToString() + " resultCode " + resultCode.ToString());
            base.OnActivityResult(requestCode, resultCode, intent);
            // Every request and result code reaches ZXPlatform after base handling, with no
            // filtering here.
            CoreWSM.ZXPlatform.Droid.Droid.OnActivityResult(requestCode, resultCode, intent);
        }
    }
}
