// Stand-in for the framework CoreWSM: key/value rows, selectable chips, the settings view model base and reminder intervals.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CoreWSM.config;
using CoreWSM.helper;
using Xamarin.Forms;

namespace CoreWSM.viewmodel
{
    public class viewmodelKV
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A chip: Value is set as a translation key and read as its text; Color1 (background) and
    /// Color2 (text) follow the selection.
    /// </summary>
    public class viewmodelKV_Color : INotifyPropertyChanged
    {
        bool is_Selected;
        string value;
        public event PropertyChangedEventHandler PropertyChanged;

        public string Key { get; set; }
        public string Value { get => Translator.Instance[value]; set => this.value = value; }
        public Color Color1_Unselected { get; set; }
        public Color Color2_Unselected { get; set; }
        public Color Color1_Selected { get; set; }
        public Color Color2_Selected { get; set; }

        public bool Is_Selected
        {
            get => is_Selected;
            private set
            {
                is_Selected = value;
                foreach (string name in new[] { nameof(Is_Selected), nameof(Color1), nameof(Color2) })
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        public Color Color1 => Is_Selected ? Color1_Selected : Color1_Unselected;
        public Color Color2 => Is_Selected ? Color2_Selected : Color2_Unselected;

        public void Toggle_Selected() => Is_Selected = !Is_Selected;
        public void Select() => Is_Selected = true;
        public void Unselect() => Is_Selected = false;
    }

    /// <summary>
    /// Base of the settings view model: App_Cache_Data_* properties backed by CoreRun; a
    /// change of a reminder setting reschedules that reminder type.
    /// </summary>
    public class viewmodelCoreRun_Storage : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool App_Cache_Data_First_Setup_Finish
        {
            get => CoreRun.Get<bool>("First_Setup_Finish");
            set => Set_Value("First_Setup_Finish", value);
        }

        public bool App_Cache_Data_Notification_Silence
        {
            get => CoreRun.Get<bool>("Notification_Silence");
            set => Set_Value("Notification_Silence", value);
        }

        public bool App_Cache_Data_Notification_Vibrate
        {
            get => CoreRun.Get<bool>("Notification_Vibrate");
            set => Set_Value("Notification_Vibrate", value);
        }

        public bool App_Cache_Data_Notification_LED
        {
            get => CoreRun.Get<bool>("Notification_LED");
            set => Set_Value("Notification_LED", value);
        }

        protected void Set_Value<T>(string Key, T Value)
        {
            Save_Setting(Key, Value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("App_Cache_Data_" + Key));
        }

        /// <summary>Saves a setting as this page does: a reminder key reschedules its type.</summary>
        internal static void Save_Setting<T>(string Key, T Value)
        {
            CoreRun.Save(Key, Value);
            string type = CorePushConfig.Notification_Type_Possible_List.FirstOrDefault(t => Key.StartsWith("Notification_") && Key.EndsWith("_" + t));
            if (type != null) System.Threading.Tasks.Task.Run(() => manager.CoreNotification_Manager.Resync_Type_Notification(type));
        }

        /// <summary>Saves the interval key whose translated label is Label.</summary>
        protected void Set_Interval_Selection(string Key, string Label)
        {
            string interval = CoreConfig.Notification_Interval_List.FirstOrDefault(i => Translator.Instance["Notification_Interval_" + i] == Label);
            if (interval != null) Set_Value(Key, interval);
        }
    }

    /// <summary>A reminder interval: its key (e.g. "1D", "1W"), the step and the period to schedule.</summary>
    public class viewmodelCoreNotification_Interval
    {
        public string Interval_In { get; }
        public TimeSpan Interval_Run { get; }
        public DateTime Interval_Start_DateTime { get; }
        public DateTime Interval_End_DateTime { get; }

        public viewmodelCoreNotification_Interval(string Interval, DateTime Start, DateTime End)
        {
            Interval_In = Interval;
            int count = int.Parse(Interval.Substring(0, Interval.Length - 1));
            Interval_Run = TimeSpan.FromDays(Interval.EndsWith("W") ? 7 * count : count);
            Interval_Start_DateTime = Start;
            Interval_End_DateTime = End;
        }
    }
}
