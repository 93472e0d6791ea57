// Stand-in for the framework CoreWSM: the persistent settings cache, its change notifications and the device's data folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CoreWSM.config;
using CoreWSM.debug;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CoreWSM
{
    public enum CoreDevice { None, Android, iOS }

    /// <summary>
    /// Key/value settings with the defaults of CoreConfig.App_Cache_Default, kept in
    /// settings.json of the app's data folder. Saving a key raises
    /// CoreViewmodel.CoreRun_Property_Instance.PropertyChanged with the key as the name.
    /// </summary>
    public class CoreRun
    {
        static readonly object Lock = new object();
        static JObject Values;
        // Keys the framework itself owns.
        static readonly Dictionary<string, object> Core_Defaults = new Dictionary<string, object>
        {
            { "User_ID", 0 }, { "User_Login", "" }, { "Cache_Version", 0 }
        };

        public static bool Started { get; private set; }

        public CoreRun()
        {
            Load();
            Started = true;
        }

        /// <summary>The app's private files folder (Android: the files dir).</summary>
        public static string Data_Folder
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        static string File_Path => Path.Combine(Data_Folder, "settings.json");

        static void Load()
        {
            lock (Lock)
            {
                Values = File.Exists(File_Path) ? JObject.Parse(File.ReadAllText(File_Path)) : new JObject();
                // A new cache version loads the defaults that are missing and saves them again.
                if ((int?)Values["Cache_Version"] != CoreConfig.Cache_Version_Now)
                {
                    foreach (var Default in CoreConfig.App_Cache_Default)
                        if (Values[Default.Key] == null) Values[Default.Key] = JToken.FromObject(Default.Value);
                    Values["Cache_Version"] = CoreConfig.Cache_Version_Now;
                    File.WriteAllText(File_Path, Values.ToString());
                }
            }
        }

        /// <summary>Reads a key; a key with no value gives its default, else default(T) ("" for text).</summary>
        public static T Get<T>(string Key, object Default_Value = null)
        {
            lock (Lock)
            {
                if (Values == null) Load();
                JToken token = Values[Key];
                if (token == null || token.Type == JTokenType.Null)
                {
                    object value = Default_Value;
                    if (value == null && !CoreConfig.App_Cache_Default.TryGetValue(Key, out value)) Core_Defaults.TryGetValue(Key, out value);
                    if (value == null) return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
                    token = JToken.FromObject(value);
                }
                return token.ToObject<T>();
            }
        }

        public static void Save<T>(string Key, T Value)
        {
            lock (Lock)
            {
                if (Values == null) Load();
                Values[Key] = Value == null ? JValue.CreateNull() : JToken.FromObject(Value);
                File.WriteAllText(File_Path, Values.ToString());
            }
            CoreLog.debug("CoreRun Save " + Key + " " + Value);
            CoreViewmodel.CoreRun_Property_Instance.Changed(Key);
        }
    }

    /// <summary>Raises PropertyChanged named after the CoreRun key that was saved.</summary>
    public class CoreRun_Property : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void Changed(string Key) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Key));
    }

    public class CoreLanguage
    {
        public string Language_Selected;
        /// <summary>The languages a user can choose; texts the app lacks for one fall back to CoreConfig.Language_Fallback.</summary>
        public static List<string> Language_Possible_All = new List<string> { "en", "de", "fr", "es", "it" };
    }
}

namespace CoreWSM.language
{
    /// <summary>The names the App's settings handler compares against; each equals its CoreRun key.</summary>
    public class CoreClientSetting
    {
        public bool First_Setup_Finish, Notification_Silence, Notification_Vibrate, Notification_LED;
    }
}
