// Stand-ins for the Android-only members of the plug-ins (Xamarin.Essentials, Forms9Patch, AiForms.SettingsView,
// Plugin.LocalNotification, Plugin.PushNotification) and of the framework CoreWSM (push, ads start, back button,
// scanner results).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using CoreWSM.debug;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        const int Request_Code = 1000;
        public static Activity CurrentActivity { get; private set; }
        static System.Threading.Tasks.TaskCompletionSource<bool> Pending_Request;

        /// <summary>Permission requests go to the system, which answers through the activity (the device grants them).</summary>
        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
            CoreWSM.CorePermissionCheck.Platform_Request = permissions =>
            {
                Pending_Request = new System.Threading.Tasks.TaskCompletionSource<bool>();
                Looper.MainLooper.Post(() => activity.OnRequestPermissionsResult(Request_Code, permissions, permissions.Select(p => Android.Content.PM.Permission.Granted).ToArray()));
                return Pending_Request.Task;
            };
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            CoreLog.debug("Essentials permissions " + string.Join(",", permissions) + " " + string.Join(",", grantResults));
            if (requestCode == Request_Code) Pending_Request?.TrySetResult(grantResults.All(g => g == Android.Content.PM.Permission.Granted));
        }
    }
}

namespace Forms9Patch.Droid
{
    public static class Settings
    {
        public static void Initialize(Activity activity) { }
    }
}

namespace AiForms.Renderers.Droid
{
    public static class SettingsViewInit
    {
        public static void Init() { }
    }
}

namespace Plugin.LocalNotification
{
    /// <summary>The plug-in's Android members.</summary>
    public static class LocalNotificationCenterAndroid
    {
        /// <summary>The extra a notification's intent carries: its id.</summary>
        public const string ReturnRequest = "Plugin.LocalNotification.RETURN_REQUEST";

        static Activity Main_Activity;

        extension(LocalNotificationCenter)
        {
            public static Activity MainActivity { get => Main_Activity; set => Main_Activity = value; }

            /// <summary>An intent that carries a notification raises NotificationActionTapped.</summary>
            public static bool NotifyNotificationTapped(Intent intent) =>
                intent != null && intent.HasExtra(ReturnRequest) && LocalNotificationCenter.Current.Tapped(intent.GetIntExtra(ReturnRequest, -1));
        }
    }
}

namespace CoreWSM
{
    public static class CoreAdsHelper
    {
        /// <summary>Starts the ads SDK; the stand-in has no ads.</summary>
        public static void Start() => CoreLog.debug("CoreAdsHelper Start: no ads on this device");
    }

    public static class CoreLayer
    {
        /// <summary>The back button closes the open layer first; otherwise the default back runs.</summary>
        public static void SendBackPressed(Action Back_Default)
        {
            var layers = CoreViewmodel.CoreLayerNavigation_Instance.Open_Layers;
            if (layers.Count > 0) CoreViewmodel.CoreLayerNavigation_Instance.Close(layers[layers.Count - 1]);
            else Back_Default();
        }
    }

}

namespace CoreWSM.push
{
    public static class CorePushStart
    {
        public static void Start_Android() => CoreLog.debug("CorePushStart Start_Android");
    }

    public static class CoreNotification_Received
    {
        /// <summary>A received push payload shows as a local notification.</summary>
        public static void Received(Plugin.PushNotification.PushNotificationDataEventArgs Payload)
        {
            Payload.Data.TryGetValue("title", out object title);
            Payload.Data.TryGetValue("body", out object body);
            CoreNotification.Send(new NotificationWSM { Title = title?.ToString(), Message = body?.ToString(), Notify_DateTime_Local = DateTime.Now, Notification_Type = "Push" });
        }
    }
}

namespace Plugin.PushNotification
{
    public static class PushNotificationManager
    {
        public static void Initialize(Android.App.Application application, bool resetToken)
        {
            // The stand-in push service hands this device its token once.
            CrossPushNotification.Current.Refresh_Token("device-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>Push taps are not part of this device; the intent passes.</summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse) { }
    }

    public class PushNotificationTokenEventArgs : EventArgs
    {
        public PushNotificationTokenEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public class PushNotificationDataEventArgs : EventArgs
    {
        public PushNotificationDataEventArgs(System.Collections.Generic.IDictionary<string, object> data) { Data = data; }
        public System.Collections.Generic.IDictionary<string, object> Data { get; }
    }

    public class CrossPushNotification
    {
        public static CrossPushNotification Current { get; } = new CrossPushNotification();
        public event EventHandler<PushNotificationDataEventArgs> OnNotificationReceived;
        EventHandler<PushNotificationTokenEventArgs> Token_Handlers;
        string Token;

        /// <summary>A handler attached after the token arrived still hears of it, as the push service delivers it late.</summary>
        public event EventHandler<PushNotificationTokenEventArgs> OnTokenRefresh
        {
            add { Token_Handlers += value; if (Token != null) value(this, new PushNotificationTokenEventArgs(Token)); }
            remove { Token_Handlers -= value; }
        }

        public void Refresh_Token(string token) { Token = token; Token_Handlers?.Invoke(this, new PushNotificationTokenEventArgs(token)); }

    }
}

namespace CoreWSM.ZXPlatform.Droid
{
    public static class Droid
    {
        /// <summary>The scanner integration's result hook; the app starts no scanner, so any result is accepted.</summary>
        public static void OnActivityResult(int requestCode, Result resultCode, Intent data) =>
            CoreLog.debug("ZXPlatform OnActivityResult " + requestCode + " " + resultCode);
    }
}
