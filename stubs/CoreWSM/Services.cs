// Stand-in for the framework CoreWSM: ads and billing (plain stand-ins: no ads, nothing is ever paid),
// reminders handed to the local-notification plug-in, permissions, pictures and the cropper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CoreWSM.config;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using CoreWSM.viewmodel;
using Plugin.LocalNotification;
using Plugin.LocalNotification.EventArgs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CoreWSM
{
    /// <summary>Ad state: ads show until "no ads" is paid.</summary>
    public static class CrossCoreAds
    {
        public static bool HideAds() => CoreBilling.No_Ads_Paid;
        public static bool HideToolbarAndMenu() => CoreBilling.No_Ads_Paid;
    }

    /// <summary>The ad banner's place; this stand-in shows no ad (a blank view).</summary>
    public class AdsBanner : ContentView { }

    /// <summary>Billing stand-in: every purchase answers unpaid. Only a test may mark the purchase.</summary>
    public static class CoreBilling
    {
        public static bool No_Ads_Paid { get; private set; }

        public static Task<bool> Purchase_No_Ads()
        {
            CoreAlert.Dialog(Translator.Instance["Remove_Ads"], Translator.Instance["Purchase_Not_Made"]);
            return Task.FromResult(false);
        }

        public static Task<bool> Restore_No_Ads() => Purchase_No_Ads();

        /// <summary>For tests only: the store reports the purchase made.</summary>
        public static void Test_Set_Paid()
        {
            No_Ads_Paid = true;
            DependencyService.Get<IPage_Manager>().Hide_All_Ads(true);
        }
    }

    public static class CoreNotification_Center
    {
        /// <summary>At start: the app's reminders are checked.</summary>
        public static void Init() => DependencyService.Get<INotification_Manager>()?.Check_All_Notification();

        /// <summary>After the database started.</summary>
        public static void Check() => DependencyService.Get<INotification_Manager>()?.Check_All_Notification();

        /// <summary>Keeps the push token of this device.</summary>
        public static void Notification_Token_CoU(object Token_Event)
        {
            string token = Token_Event?.GetType().GetProperty("Token")?.GetValue(Token_Event)?.ToString() ?? Token_Event?.ToString();
            CoreRun.Save("Notification_Token", token);
        }
    }

    public class NotificationWSM
    {
        public string Channel_ID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool Vibrate { get; set; }
        public DateTime Notify_DateTime_Local { get; set; }
        public string Notification_Type { get; set; }
        public string Notification_Interval { get; set; }
    }

    public static class CoreNotification
    {
        static readonly object Lock = new object();

        /// <summary>Schedules one local notification (the next free id); its group is the notification type.</summary>
        public static void Send(NotificationWSM Notification)
        {
            lock (Lock) LocalNotificationCenter.Current.Show(new NotificationRequest
            {
                NotificationId = LocalNotificationCenter.Current.GetPendingNotificationList().Select(r => r.NotificationId).DefaultIfEmpty(0).Max() + 1,
                Title = Notification.Title,
                Description = Notification.Message,
                Group = Notification.Notification_Type,
                ReturningData = Notification.Notification_Type,
                Schedule = new NotificationRequestSchedule { NotifyTime = Notification.Notify_DateTime_Local }
            });
        }
    }

    public static class CoreNotification_Open
    {
        /// <summary>A tapped reminder brings the app to its main page.</summary>
        public static void Delegate(NotificationActionEventArgs e)
        {
            CoreLog.debug("CoreNotification_Open " + e?.Request?.Group);
            if (CoreRun.Get<bool>("First_Setup_Finish")) CoreMenu.Navigate_To("menu_home");
        }
    }

    public enum CorePermission { Camera, Photos }

    /// <summary>Asks the platform for the permissions; once granted the command runs.</summary>
    public static class CorePermissionCheck
    {
        /// <summary>The platform's request (Android: through the activity); without one they count as granted.</summary>
        public static Func<string[], Task<bool>> Platform_Request;

        public static async Task CheckAndRequest(List<CorePermission> Permissions, ICommand Command_Granted)
        {
            string[] names = Permissions.Select(p => p == CorePermission.Camera ? "android.permission.CAMERA" : "android.permission.READ_EXTERNAL_STORAGE").ToArray();
            if (Platform_Request == null || await Platform_Request(names)) Command_Granted?.Execute(null);
        }

        public static Task CheckAndRequest(CorePermission Permission, ICommand Command_Granted) => CheckAndRequest(new List<CorePermission> { Permission }, Command_Granted);
    }

    /// <summary>
    /// Pictures in the folder picture_list of the data folder. A name that is empty or starts
    /// with "default_user_" is a default picture (per sex).
    /// </summary>
    public class CorePictureHelper
    {
        public string Picture_Existing { get; }
        public string Picture_New { get; set; } = "";
        public bool Picture_Remove { get; set; }

        public CorePictureHelper(string Picture_Existing_In) { Picture_Existing = Picture_Existing_In ?? ""; }

        static string Folder
        {
            get
            {
                string folder = Path.Combine(CoreRun.Data_Folder, "picture_list");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string Full_Path(string Name) => Path.IsPathRooted(Name) ? Name : Path.Combine(Folder, Name);

        /// <summary>Deletes at once (callers rely on the order of a delete and a later save of the same name).</summary>
        public static Task Delete(string Name)
        {
            if (!string.IsNullOrEmpty(Name) && File.Exists(Full_Path(Name))) File.Delete(Full_Path(Name));
            return Task.CompletedTask;
        }

        public static async Task<string> SavePicked(FileResult Picked, string Name)
        {
            using (Stream input = await Picked.OpenReadAsync())
                SaveStream(Name, input);
            return Full_Path(Name);
        }

        public static void SaveStream(string Name, Stream Input)
        {
            using (FileStream output = File.Create(Full_Path(Name))) Input.CopyTo(output);
        }

        public static ImageSource ToImageSource(string Name) => ImageSource.FromFile(Full_Path(Name));

        public static bool Is_Default(string Name) => string.IsNullOrEmpty(Name) || Name.StartsWith("default_user_");

        public static ImageSource Default_User_By_Sex_ImageSource(string Sex) => ImageSource.FromFile("default_user_" + (Sex ?? "d") + ".png");

        /// <summary>
        /// Applies the change: a new picture is renamed to table_id_hash.ext (the old one
        /// deleted), a removed one gives the default; returns the name to store.
        /// </summary>
        public string Save_Image_And_Return_Name(string Table, int Row_Id, string Folder_Name, string Id_Text)
        {
            if (Picture_Remove)
            {
                if (!Is_Default(Picture_Existing)) Delete(Picture_Existing).Wait();
                return "";
            }
            if (string.IsNullOrEmpty(Picture_New) || !File.Exists(Full_Path(Picture_New))) return Picture_Existing;
            string name = Table + "_" + Row_Id + "_" + Id_Text + Path.GetExtension(Picture_New);
            if (!Is_Default(Picture_Existing) && Picture_Existing != name) Delete(Picture_Existing).Wait();
            File.Copy(Full_Path(Picture_New), Full_Path(name), true);
            if (Picture_New != name) File.Delete(Full_Path(Picture_New));
            return name;
        }
    }
}

namespace CoreWSM.base_model
{
    public class CropSettings
    {
        public enum CropShapeType { Rectangle, Oval }
        public CropShapeType CropShape { get; set; }
        public int AspectRatioX { get; set; }
        public int AspectRatioY { get; set; }
    }

    /// <summary>
    /// The cropper is an interactive tool of the device; this stand-in hands back the picture as
    /// chosen, written to a file of its own as a cropper writes its result.
    /// </summary>
    public class PictureService
    {
        public static PictureService Current { get; } = new PictureService();

        public Task<string> Crop(CropSettings Settings, string Image_Path)
        {
            string cropped = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cropped_" + CoreMaster.SyncHash() + System.IO.Path.GetExtension(Image_Path));
            System.IO.File.Copy(Image_Path, cropped);
            return Task.FromResult(cropped);
        }
    }
}

namespace CoreWSM.manager
{
    /// <summary>Decides which promotion layer shows on the main page; this stand-in shows none.</summary>
    public class CoreLayer_Manager
    {
        public bool Layer_Rating_Show { get; set; }
        public bool Layer_User_Reg_Show { get; set; }
        public bool Layer_Facebook_Show { get; set; }
        public bool Layer_App_Recommendations_Show { get; set; }
        public bool Layer_No_Ads_Show { get; set; }
        public bool Layer_Interstitial_Show { get; set; }

        public void Init() => CoreLog.debug("CoreLayer_Manager Init: no promotion layer");
    }

    public static class CoreNotification_Manager
    {
        /// <summary>
        /// Cancels the scheduled reminders of a type and has the app schedule them again from
        /// today for four weeks at the type's interval; records the time.
        /// </summary>
        static readonly object Lock = new object();

        public static void Resync_Type_Notification(string Notification_Type)
        {
            lock (Lock) Resync(Notification_Type);
        }

        static void Resync(string Notification_Type)
        {
            var center = LocalNotificationCenter.Current;
            center.Cancel(center.GetPendingNotificationList().Where(r => r.Group == Notification_Type).Select(r => r.NotificationId).ToArray());
            string interval = CoreRun.Get<string>("Notification_Interval_" + Notification_Type);
            if (!CoreConfig.Notification_Interval_List.Contains(interval)) interval = "1D";
            DateTime start = CoreClock.DateTimeNow(CoreClockFormat.DateOnly);
            DependencyService.Get<INotification_Manager>().Create_Type_Notification(Notification_Type,
                new viewmodelCoreNotification_Interval(interval, start, start.AddDays(28)));
            CoreRun.Save("Notification_" + Notification_Type + "_Last_Sync_DateTime", CoreClock.DateTimeNow());
        }
    }
}
