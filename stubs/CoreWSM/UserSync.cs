// Stand-in for the framework CoreWSM: the account (sign-in stand-in) and the sync with the account server.
using System;
using System.Collections.Generic;
using System.IO;
using CoreWSM.debug;
using CoreWSM.interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace CoreWSM
{
    public static class CoreUserSync
    {
        static bool Send_Content;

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

        /// <summary>Sends the changed rows and returns the rows and deletions this device has not seen.</summary>
        public static Dictionary<string, object> Start_To_Sync(Dictionary<string, string> API_Content, bool Send_User_Content_To_API)
        {
            DateTime started = CoreClock.DateTimeNow();
            var answer = Sync_Server.Sync(Server_Folder, CoreRun.Get<int>("User_ID"), Device_Id(), API_Content);
            CoreRun.Save("User_Sync_Last_DateTime", started);
            return answer;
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
