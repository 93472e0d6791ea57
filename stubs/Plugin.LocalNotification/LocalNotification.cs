// Stand-in for the plug-in Plugin.LocalNotification (not served): keeps the scheduled notification requests (in
// notifications.json of the app's data folder, as the system keeps them across starts) and raises
// NotificationActionTapped for a tapped one. The Android part (MainActivity, NotifyNotificationTapped) is in stubs/Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Plugin.LocalNotification
{
    public class NotificationRequestSchedule
    {
        public DateTime? NotifyTime { get; set; }
    }

    public class NotificationRequest
    {
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        public string ReturningData { get; set; }
        public NotificationRequestSchedule Schedule { get; set; } = new NotificationRequestSchedule();
    }

    public delegate void NotificationActionTappedEventHandler(EventArgs.NotificationActionEventArgs e);

    public class LocalNotificationCenter
    {
        public static LocalNotificationCenter Current { get; } = new LocalNotificationCenter();

        static string File_Path => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "notifications.json");
        readonly List<NotificationRequest> Pending = File.Exists(File_Path) ? JsonConvert.DeserializeObject<List<NotificationRequest>>(File.ReadAllText(File_Path)) : new List<NotificationRequest>();

        void Save() => File.WriteAllText(File_Path, JsonConvert.SerializeObject(Pending));

        public event NotificationActionTappedEventHandler NotificationActionTapped;

        /// <summary>
        /// Show only stores the request, replacing any request with the same id, and always returns
        /// true; the real plug-in also hands it to the system to show or schedule.
        /// </summary>
        public Task<bool> Show(NotificationRequest Request)
        {
            lock (Pending)
            {
                Pending.RemoveAll(r => r.NotificationId == Request.NotificationId);
                Pending.Add(Request);
                Save();
            }
            return Task.FromResult(true);
        }

        public bool Cancel(params int[] Ids)
        {
            lock (Pending) { Pending.RemoveAll(r => Ids.Contains(r.NotificationId)); Save(); }
            return true;
        }

        /// <summary>The scheduled requests, earliest first.</summary>
        public IList<NotificationRequest> GetPendingNotificationList()
        {
            lock (Pending) return Pending.OrderBy(r => r.Schedule?.NotifyTime).ToList();
        }

        /// <summary>The user tapped the notification with this id.</summary>
        public bool Tapped(int Notification_Id)
        {
            NotificationRequest request;
            lock (Pending) request = Pending.FirstOrDefault(r => r.NotificationId == Notification_Id);
            if (request == null) return false;
            NotificationActionTapped?.Invoke(new EventArgs.NotificationActionEventArgs { Request = request });
            return true;
        }
    }
}

namespace Plugin.LocalNotification.EventArgs
{
    public class NotificationActionEventArgs : System.EventArgs
    {
        public NotificationRequest Request { get; set; }
    }
}
