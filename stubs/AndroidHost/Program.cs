// The device stand-in (no Android here): it plays Android's part and no more. Like Android it reads the app's
// manifest, creates the application and the launcher activity and runs the main loop; its screen and finger are
// text on standard input and output, acting on the real Xamarin.Forms element tree.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.GetFullPath("device-data");
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
                if (args[i] == "--server") Environment.SetEnvironmentVariable("GALLAVAN_SYNC_SERVER", Path.GetFullPath(args[i + 1]));
            }
            Directory.CreateDirectory(data);
            // The app's private files folder (Android's files dir) is this device's data folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);

            Looper.PrepareMainLooper();
            Activity activity = Start();
            var screen = new Screen(activity);
            Looper.MainLooper.RunUntilIdle();
            Xamarin.Forms.Platform.Android.Platform.Update();

            string line;
            // The prompt tells a user (or a test driving the device) that the screen is ready for the next command.
            while (!activity.IsFinishing && Prompt() && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "") continue;
                if (line == "quit") return 0;
                Console.WriteLine(screen.Run(line));
                Console.Out.Flush();
            }
            return 0;
        }

        static bool Prompt()
        {
            Console.Write("> ");
            Console.Out.Flush();
            return true;
        }

        /// <summary>Reads the manifest and starts the application and its launcher activity, as Android does.</summary>
        static Activity Start()
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            XElement application = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root.Element("application");
            XElement launcher = application.Elements("activity").First(a => a.Descendants("category").Any(c => (string)c.Attribute(android + "name") == "android.intent.category.LAUNCHER"));

            var app = (Android.App.Application)Activator.CreateInstance(Find_Type((string)application.Attribute(android + "name")),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
            Type activity_type = Find_Type((string)launcher.Attribute(android + "name"));
            Register_Resources(activity_type.Assembly);
            app.OnCreate();

            var activity = (Activity)Activator.CreateInstance(activity_type);
            activity.Intent = new Intent(Intent.ActionMain);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return activity;
        }

        static Type Find_Type(string name)
        {
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                Type type;
                try { type = Assembly.LoadFrom(file).GetType(name); }
                catch (BadImageFormatException) { continue; }
                if (type != null) return type;
            }
            throw new InvalidOperationException("manifest names " + name + ", which the app does not have");
        }

        /// <summary>Android knows each drawable's name from the app's generated Resource class (aapt's R).</summary>
        static void Register_Resources(Assembly app)
        {
            Type drawables = app.GetTypes().FirstOrDefault(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource");
            foreach (FieldInfo field in drawables?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
                Android.Content.Res.Resources.Drawable_Names[(int)field.GetRawConstantValue()] = field.Name;
        }
    }
}
