// Stand-in for the framework CoreWSM: the account (sign-in stand-in) and the sync with the account server.
using System;
using System.Collections.Generic;
using System.IO;
using CoreWSM.config;
using CoreWSM.debug;
using CoreWSM.interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CoreWSM
{
    public static class CoreUserSync
    {
        static bool Send_Content;
        // The first sync after a login takes the account's settings.
        static bool Settings_From_Account;

        /// <summary>The server's folder: GALLAVAN_SYNC_SERVER, else "server" in the data folder.</summary>
        public static string Server_Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GALLAVAN_SYNC_SERVER");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(CoreRun.Data_Folder, "server");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>Any non-empty name and password sign in; the same name keeps its User_ID.</summary>
        public static bool Login(string Name, string Password)
        {
            if (string.IsNullOrWhiteSpace(Name) || string.IsNullOrEmpty(Password)) return false;
            int id = Sync_Server.Account_Id(Server_Folder, Name.Trim());
            CoreRun.Save("User_ID", id);
            CoreRun.Save("User_Login", Name.Trim());
            DependencyService.Get<IUser_Manager>().User_Has_Login();
            DependencyService.Get<IPage_Manager>().Create_Menu();
            Settings_From_Account = true;
            System.Threading.Tasks.Task.Run(() => DependencyService.Get<IUser_Manager>().Sync_User_Data(true));
            return true;
        }

        public static void Logout()
        {
            CoreRun.Save("User_ID", 0);
            CoreRun.Save("User_Login", "");
            DependencyService.Get<IUser_Manager>().User_Has_Logout();
            DependencyService.Get<IPage_Manager>().Create_Menu();
        }

        public static void Init(bool Send_User_Content_To_API) { Send_Content = Send_User_Content_To_API; }

        /// <summary>This device's last successful sync.</summary>
        public static DateTime Get_Last_DateTime() => CoreRun.Get<DateTime>("User_Sync_Last_DateTime");

        /// <summary>
        /// Sends the changed rows and the synced settings (CoreUserConfig.User_App_Cache_Sync_Possible) and returns
        /// the rows and deletions this device has not seen; after a login, the account's settings are saved here.
        /// </summary>
        public static Dictionary<string, object> Start_To_Sync(Dictionary<string, string> API_Content, bool Send_User_Content_To_API)
        {
            DateTime started = CoreClock.DateTimeNow();
            var settings = new JObject();
            foreach (string key in CoreUserConfig.User_App_Cache_Sync_Possible.Keys)
            {
                object value = CoreRun.Get<object>(key);
                if (value != null) settings[key] = JToken.FromObject(value);
            }
            bool from_account = Settings_From_Account;
            Settings_From_Account = false;
            var answer = Sync_Server.Sync(Server_Folder, CoreRun.Get<int>("User_ID"), Device_Id(), API_Content, settings, from_account, out JObject account);
            CoreRun.Save("User_Sync_Last_DateTime", started);
            if (from_account) Take_Account_Settings(settings, account);
            return answer;
        }

        /// <summary>Saves each account value that differs from the device's, on the main thread.</summary>
        static void Take_Account_Settings(JObject Device_Settings, JObject Account_Settings)
        {
            foreach (var setting in Account_Settings.Properties())
            {
                if (!CoreUserConfig.User_App_Cache_Sync_Possible.TryGetValue(setting.Name, out Type type) || JToken.DeepEquals(setting.Value, Device_Settings[setting.Name])) continue;
                CoreLog.debug("CoreUserSync Take_Account_Settings " + setting.Name);
                object value = setting.Value.ToObject(type);
                MainThread.BeginInvokeOnMainThread(() => CoreWSM.viewmodel.viewmodelCoreRun_Storage.Save_Setting(setting.Name, value));
            }
        }

        /// <summary>Syncs when a user is signed in.</summary>
        public static void Check_Sync_Init()
        {
            if (CoreRun.Get<int>("User_ID") > 0) DependencyService.Get<IUser_Manager>()?.Sync_User_Data(true);
        }

        static string Device_Id()
        {
            string id = CoreRun.Get<string>("Sync_Device_Hash");
            if (id == "") { id = CoreMaster.SyncHash(); CoreRun.Save("Sync_Device_Hash", id); }
            return id;
        }
    }
}
