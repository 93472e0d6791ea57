// Stand-in for the Android API (no Android here): the members the head uses, with the lifecycle entry points the
// device stand-in (stubs/AndroidHost) calls as Android would.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>An exception escaped the main loop: the handlers hear of it first.</summary>
        public static bool RaiseThrowable(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing in this stub. In Xamarin.Android it updates the ids of resources that come
        /// from referenced libraries.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void PutInt(string key, int value) => Values[key] = value;
        public void PutString(string key, string value) => Values[key] = value;
        public int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
        public bool ContainsKey(string key) => Values.ContainsKey(key);
        public override string ToString() => string.Join(", ", Values);
    }
}

namespace Android.Content
{
    public class Context
    {
        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public Intent() { }
        public Intent(string action) { Action = action; }
        public string Action { get; set; }
        public Bundle Extras { get; } = new Bundle();
        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public string GetStringExtra(string name) => Extras.GetString(name);
        public bool HasExtra(string name) => Extras.ContainsKey(name);
        public override string ToString() => "Intent " + Action + " {" + Extras + "}";
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    public class Resources
    {
        /// <summary>Resource id to name, as aapt's R lists them (the device fills it from the app's Resource class).</summary>
        public static Dictionary<int, string> Drawable_Names { get; } = new Dictionary<int, string>();

        /// <summary>
        /// An id with no known name still gives a Drawable here, named by the id in hex. Android's
        /// Resources.GetDrawable throws Resources.NotFoundException for an unknown id.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) =>
            new Android.Graphics.Drawables.Drawable(Drawable_Names.TryGetValue(id, out string name) ? name : "0x" + id.ToString("x"));
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public Drawable(string name) { Name = name; }
        public string Name { get; }
        public (int Left, int Top, int Right, int Bottom) Bounds { get; private set; }
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = (left, top, right, bottom);
    }
}

namespace Android.Widget
{
    public class TextView
    {
        public string Text { get; set; }
        public Android.Graphics.Drawables.Drawable[] CompoundDrawablesRelative { get; private set; } = new Android.Graphics.Drawables.Drawable[4];

        /// <summary>
        /// Only stores the four drawables in this stub, so Bounds stay as they were. Android also
        /// sets each given drawable's bounds to its intrinsic size.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Android.Graphics.Drawables.Drawable start, Android.Graphics.Drawables.Drawable top,
            Android.Graphics.Drawables.Drawable end, Android.Graphics.Drawables.Drawable bottom) => CompoundDrawablesRelative = new[] { start, top, end, bottom };
    }

    public class EditText : TextView { }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool Exported { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Application : Context
    {
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }
        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public event EventHandler Finished;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Marks the activity finishing and raises Finished at once in this stub, and calls no
        /// OnPause or OnDestroy. Android runs OnPause, OnStop and OnDestroy afterwards.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
            Finished?.Invoke(this, EventArgs.Empty);
        }

        // The system's entry points into the activity's lifecycle.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat { }
}
