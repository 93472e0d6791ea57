/*
 * Page model for the main screen, built around the current "try". It exposes that try, its
 * person's details, the newest diary row, a random tip, visibility flags and live progress
 * figures, all for data binding. Most data is read through the shared global page model in
 * Pagemodel_Holder. That model's PropertyChanged event is relayed here, and the visibility flags
 * are recomputed from it. While the current try's status is "Active", a one-second CommandTimer
 * reruns Ticker_Command to refresh the milestone bar and the totals. Dispose detaches the event
 * handler and stops the timer.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Windows.Input;
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.helper;
using GALLAVAN.ic_layer;
using GALLAVAN.ic_language;
using GALLAVAN.fenrotia;
using GALLAVAN.ic_viewmodel;
using GALLAVAN.ic_class;

namespace GALLAVAN.ic_pagemodel {
    public class Pagemodel_Main : INotifyPropertyChanged {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {

            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Sets the property and fires event if value changed
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyName">Name of property</param>
        /// <param name="field">Field which is to be set</param>
        /// <param name="newValue">New value to be given to the field</param>
        protected void SetPropertyField<T>(string propertyName, ref T field, T newValue) {
            // object.Equals compares by value for boxed value types and strings, and it accepts
            // nulls. Assigning an equal value therefore raises no event, which keeps bindings from
            // refreshing on every one-second tick when a figure has not changed.
            if (!object.Equals(field, newValue)) {
                field = newValue;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Per-instance flag, so it is false whenever the constructor runs.
        /// </summary>
        private bool Initialized = false;

        private viewmodelDiary_List_Row diary_List_Last;
        private bool diary_List_Visible = true;
        private bool diary_List_Last_Visible;
        private bool frame_No_Try_Added_Is_Visible;
        private bool try_Picker_Is_Visible;
        private bool try_Counter_Is_Visible = true;
        private bool try_Is_Canceled_Is_Visible;
        private bool try_Is_Canceled_But_Redo_Is_Visible;
        private string try_Win_Bar_Text = "";
        private double try_Win_Bar;
        private string try_Win_Smoke_Free_Since = "";
        private string try_Win_Money = "";
        private string try_Win_Lifetime = "";
        private string try_Win_Not_Smoked_Cigarettes = "";
        private viewmodelTip_List_Row tip_Random;
        /// <summary>
        /// Holds the one-second timer created by Start_Ticker. Stop_Ticker stops it but leaves the
        /// reference set.
        /// </summary>
        private CommandTimer CommandTimer_Instance;

        /// <summary>
        /// Class constructor
        /// </summary>
        public Pagemodel_Main() {
            // Any exception during setup is reported through CoreExceptionHandler instead of
            // propagating, so construction always returns an object, possibly only partly
            // initialized.
            try {
                if (Initialized == false) {
                    Initialized = true;
                    CoreLog.debug("Pagemodel_Main init");

                    // The subscription comes first so global changes that occur after the checks
                    // below are not missed. Dispose must remove it, or the global instance keeps
                    // this object alive and keeps updating it.
                    Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged += Global_PropertyChanged;

                    Try_List_OC_Check();

                    Diary_List_OC_Check();

                    // Try_Check runs last. It can start the ticker and set the canceled flags, and
                    // each of those setters reruns Diary_List_OC_Check.
                    Try_Check();

                }

            } catch (Exception ex) {
                CoreExceptionHandler.SentryException(ex, true);
            }
        }

        /// <summary>
        /// Reverses the constructor's subscription and halts the timer. Nothing else in the class
        /// calls this.
        /// </summary>
        public void Dispose() {
            Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged -= Global_PropertyChanged;

            Stop_Ticker();

        }

        /// <summary>
        /// The "no try added" frame and the try picker are exclusive: exactly one of them is
        /// visible, chosen by whether the global try list has any rows.
        /// </summary>
        public void Try_List_OC_Check() {
            if (Try_List_OC.Count > 0) {
                Frame_No_Try_Added_Is_Visible = false;
                Try_Picker_Is_Visible = true;
            }
            else {
                Frame_No_Try_Added_Is_Visible = true;
                Try_Picker_Is_Visible = false;
            }
        }

        /// <summary>
        /// Takes the first element of the global diary collection as the row to show, or null when
        /// the collection is empty.
        /// </summary>
        public void Diary_List_OC_Check() {
            if (Pagemodel_Holder.Pagemodel_Global_Instance.Diary_List_OC.Count > 0) {
                Diary_List_Last = Pagemodel_Holder.Pagemodel_Global_Instance.Diary_List_OC.FirstOrDefault();
            }
            else {
                Diary_List_Last = null;
            }

            if (Diary_List_Last != null) {
                Diary_List_Visible = true;
                Diary_List_Last_Visible = true;
            } else {

                // With no diary row, the list is hidden only while one of the canceled panels
                // shows. Diary_List_Visible is otherwise left at its current value. It is set back
                // to true only when a diary row exists.
                if (Try_Is_Canceled_Is_Visible || Try_Is_Canceled_But_Redo_Is_Visible) {
                    Diary_List_Visible = false;
                }

                Diary_List_Last_Visible = false;
            }
        }

        /// <summary>
        /// Picks which of three panels shows for the current try: the counter, "canceled", or
        /// "canceled but redo". Only the counter case starts the ticker. A null Try_Now changes no
        /// flag.
        /// </summary>
        public void Try_Check() {
            CoreLog.debug("Pagemodel_Main Try_Check");

            if (Try_Now != null) {
                CoreLog.debug("Pagemodel_Main Try_Check Try_Now not null");
                if (Try_Now.Try_Status == "Active") {
                    CoreLog.debug("Pagemodel_Main Try_Check Try_Now not null");

                    // These setters are assigned in this order. Each canceled-flag setter calls
                    // Diary_List_OC_Check, which therefore sees the new value of the first flag
                    // and the old value of the second.
                    Try_Counter_Is_Visible = true;
                    Try_Is_Canceled_Is_Visible = false;
                    Try_Is_Canceled_But_Redo_Is_Visible = false;

                    Start_Ticker();
                }
                else {
                    // The current try is not active. The code looks in the local try_list table
                    // for any row of the same person whose Try_Status and Try_Status_For_Server
                    // are both "Active". A match shows the canceled panel; no match shows the redo
                    // panel.
                    if (CoreDB.Query<ic_db.table_try_list>("select * from try_list where Person_ID=? and Try_Status=? and Try_Status_For_Server=?", Try_Now.Person_ID, "Active", "Active").Count > 0) {
                        Try_Counter_Is_Visible = false;
                        Try_Is_Canceled_Is_Visible = true;
                        Try_Is_Canceled_But_Redo_Is_Visible = false;
                    } else {
                        Try_Counter_Is_Visible = false;
                        Try_Is_Canceled_Is_Visible = false;
                        Try_Is_Canceled_But_Redo_Is_Visible = true;
                    }
                }
            } else {
                CoreLog.debug("Pagemodel_Main Try_Check Try_Now is null");
            }

        }

        #region Event

        /// <summary>
        /// Relays changes of the shared global model. The getters here read through to that model,
        /// so bindings only refresh if the matching names are raised again on this object. Property
        /// names not listed are ignored.
        /// </summary>
        private async void Global_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            try {
                CoreLog.debug("Pagemodel_Main Global_PropertyChanged " + e.PropertyName);

                switch (e.PropertyName) {
                    case "Try_List_OC":

                        OnPropertyChanged(new PropertyChangedEventArgs("Try_List_OC"));

                        Try_List_OC_Check();

                        break;

                    case "Try_Now":

                        // A new current try changes every value derived from it, so each dependent
                        // property name is raised. Then the panels and the diary row are
                        // recomputed.
                        OnPropertyChanged(new PropertyChangedEventArgs("Try_Now"));

                        OnPropertyChanged(new PropertyChangedEventArgs("Try_Title_Text"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Name"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Sex"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Birth_Date_Text"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Birth_Date_Zodiac"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Birth_Date_Zodiac_Icon"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Picture_ImageSource"));

                        Try_Check();

                        Diary_List_OC_Check();

                        break;

                    case "Diary_List_OC":

                        Diary_List_OC_Check();

                        break;

                }
            } catch (Exception ex) {
                CoreExceptionHandler.SentryException(ex, true);
            }

        }

        #endregion Event

        #region Global

        /// <summary>
        /// Read-through to the global model. A null assignment is ignored, so the global current
        /// try cannot be cleared from here.
        /// </summary>
        public viewmodelTry_List_Row Try_Now {
            get {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Try_Now;
            }
            set {
                if (value != null) {
                    Pagemodel_Holder.Pagemodel_Global_Instance.Try_Now = value;
                }
            }
        }

        /// <summary>
        /// The Person_* getters below use the same pattern. They return an empty string while no
        /// try is selected, and otherwise read the try's ViewmodelPerson_List_Row_Data.
        /// </summary>
        public string Try_Title_Text {
            get {
                if (Try_Now != null) {
                    return Try_Now.Try_Title_Text;
                }
                return "";
            }
        }

        public string Person_Name {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Name;
                }
                return "";
            }
        }

        public string Person_Sex {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Sex;
                }
                return "";
            }
        }

        public string Person_Birth_Date_Zodiac {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac;
                }
                return "";
            }
        }

        public string Person_Birth_Date_Zodiac_Icon {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac_Icon;
                }
                return "";
            }
        }

        public string Person_Birth_Date_Text {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Text;
                }
                return "";
            }
        }

        public ImageSource Person_Picture_ImageSource {
            get {
                if (Try_Now != null) {
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Picture_ImageSource;
                }
                // Xamarin.Forms converts this string implicitly to an ImageSource, which lets the
                // getter return a string.
                return "";
            }
        }

        public viewmodelDiary_List_Row Diary_List_Last {
            get {
                return diary_List_Last;
            }
            set {
                SetPropertyField("Diary_List_Last", ref diary_List_Last, value);
            }
        }

        public bool Diary_List_Visible {
            get {
                return diary_List_Visible;
            }
            set {
                SetPropertyField("Diary_List_Visible", ref diary_List_Visible, value);
            }
        }

        public bool Diary_List_Last_Visible {
            get {
                return diary_List_Last_Visible;
            }
            set {
                SetPropertyField("Diary_List_Last_Visible", ref diary_List_Last_Visible, value);
            }
        }

        public bool Frame_No_Try_Added_Is_Visible {
            get {
                return frame_No_Try_Added_Is_Visible;
            }
            set {
                SetPropertyField("Frame_No_Try_Added_Is_Visible", ref frame_No_Try_Added_Is_Visible, value);
            }
        }

        public bool Try_Picker_Is_Visible {
            get {
                return try_Picker_Is_Visible;
            }
            set {
                SetPropertyField("Try_Picker_Is_Visible", ref try_Picker_Is_Visible, value);
            }
        }

        public bool Try_Counter_Is_Visible {
            get {
                return try_Counter_Is_Visible;
            }
            set {
                SetPropertyField("Try_Counter_Is_Visible", ref try_Counter_Is_Visible, value);
            }
        }

        /// <summary>
        /// Unlike the other flag setters, this one and the next rerun Diary_List_OC_Check on every
        /// assignment, even when the value is unchanged, because diary-list visibility depends on
        /// them.
        /// </summary>
        public bool Try_Is_Canceled_Is_Visible {
            get {
                return try_Is_Canceled_Is_Visible;
            }
            set {
                SetPropertyField("Try_Is_Canceled_Is_Visible", ref try_Is_Canceled_Is_Visible, value);

                Diary_List_OC_Check();
            }
        }

        public bool Try_Is_Canceled_But_Redo_Is_Visible {
            get {
                return try_Is_Canceled_But_Redo_Is_Visible;
            }
            set {
                SetPropertyField("Try_Is_Canceled_But_Redo_Is_Visible", ref try_Is_Canceled_But_Redo_Is_Visible, value);

                Diary_List_OC_Check();
            }
        }

        /// <summary>
        /// Each read of a command property builds a new Command instance; none of them is cached.
        /// </summary>
        public ICommand Try_Add_Command {
            get {
                return new Command(() => {
                    CoreMenu.Navigate_To("menu_try");
                });
            }
        }

        public ICommand Try_Add_View_Command {
            get {
                return new Command(() => {
                    CoreMenu.Navigate_To("menu_try");

                    // Navigation happens first, then the try page model is asked to open its add
                    // view.
                    Pagemodel_Holder.Pagemodel_Try_Instance.Try_Add_Show();
                });
            }
        }

        /// <summary>
        /// No backing field: this returns the global collection itself, so changes are announced
        /// only by the Try_List_OC relay in Global_PropertyChanged.
        /// </summary>
        public ObservableCollection<viewmodelTry_List_Row> Try_List_OC {
            get {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC;
            }
        }

        public string Try_Win_Bar_Text {
            get {
                return try_Win_Bar_Text;
            }
            set {
                SetPropertyField("Try_Win_Bar_Text", ref try_Win_Bar_Text, value);
            }
        }

        /// <summary>
        /// The milestone fraction set by the ticker, truncated to four decimals. The timer span
        /// reaches the next milestone date set alongside the text, so it rises from 0 toward 1 as
        /// that date approaches.
        /// </summary>
        public double Try_Win_Bar {
            get {
                return try_Win_Bar;
            }
            set {
                SetPropertyField("Try_Win_Bar", ref try_Win_Bar, value);
            }
        }

        public string Try_Win_Smoke_Free_Since {
            get {
                return try_Win_Smoke_Free_Since;
            }
            set {
                SetPropertyField("Try_Win_Smoke_Free_Since", ref try_Win_Smoke_Free_Since, value);
            }
        }

        public string Try_Win_Money {
            get {
                return try_Win_Money;
            }
            set {
                SetPropertyField("Try_Win_Money", ref try_Win_Money, value);
            }
        }

        public string Try_Win_Lifetime {
            get {
                return try_Win_Lifetime;
            }
            set {
                SetPropertyField("Try_Win_Lifetime", ref try_Win_Lifetime, value);
            }
        }

        public string Try_Win_Not_Smoked_Cigarettes {
            get {
                return try_Win_Not_Smoked_Cigarettes;
            }
            set {
                SetPropertyField("Try_Win_Not_Smoked_Cigarettes", ref try_Win_Not_Smoked_Cigarettes, value);
            }
        }

        /// <summary>
        /// Chosen lazily on first read and then kept for this instance's lifetime. Random.Next(0,
        /// n) returns 0 to n−1. The bound comes from the count of ConfigProject.Tip_Text_List, and
        /// that index is applied to the Tips page model's Tip_List.
        /// </summary>
        public viewmodelTip_List_Row Tip_Random {
            get {
                if (tip_Random == null) {
                    int rnd1 = new Random().Next(0, ConfigProject.Tip_Text_List.Count );

                    tip_Random = Pagemodel_Holder.Pagemodel_Tips_Instance.Tip_List[rnd1];
                }

                return tip_Random;
            }
        }

        #endregion Global

        #region Props

        public void Stop_Ticker() {
            CoreLog.debug("Pagemodel_Main Stop_Ticker");
            if (CommandTimer_Instance != null) {
                CommandTimer_Instance.Stop();
            }
        }

        /// <summary>
        /// Any existing timer is stopped and dropped before a new one is made, so repeated
        /// Try_Check calls never leave two timers running. The null check that follows is then
        /// always true.
        /// </summary>
        private void Start_Ticker() {
            CoreLog.debug("Pagemodel_Main Start_Ticker");

            if (CommandTimer_Instance != null) {
                CommandTimer_Instance.Stop();
                CommandTimer_Instance = null;
            }

            if (CommandTimer_Instance == null) {
                CoreLog.debug("Pagemodel_Main Start_Ticker run");

                CommandTimer_Instance = new CommandTimer(TimeSpan.FromSeconds(1), Ticker_Command());
                CommandTimer_Instance.Start();
            }
        }

        /// <summary>
        /// Builds the per-tick update. It returns quietly when there is no current try or its
        /// status is not "Active", so a running timer does nothing after a try stops being active.
        /// </summary>
        public ICommand Ticker_Command() {
            return new Command(() => {
                if (Try_Now != null) {

                    if (Try_Now.Try_Status == "Active") {
                        // Converts the daily count to a per-minute rate over 1440 minutes. For
                        // example, 20 per day gives about 0.013889 per minute.
                        double Cigarettes_Per_Minute = Try_Now.Try_Cigarettes_Used_Per_Day / 1440d;

                        // Per-second rate multiplied by 600 (per minute / 60 × 600, which equals
                        // per minute × 10). At 20 per day this is about 0.13889. It is later
                        // multiplied by elapsed seconds: after one hour, 0.13889 × 3600 = 500 goes
                        // to Range_Difference.
                        double lifetime = Cigarettes_Per_Minute / 60 * 600;

                        // In UTC, as Try_Started_DateTime is stored.
                        DateTime now = CoreClock.DateTimeNow(CoreClockFormat.FormatUniversal);

                        DateTime win_Streak_Next = Try_Now.Try_Started_DateTime;

                        // Whole elapsed months choose the long-range milestones, and fractional
                        // days choose the short ones.
                        double Time_Diff_Days = CoreClock.getTotalDaysDiffs(Try_Now.Try_Started_DateTime, now);
                        int Time_Diff_Months = CoreClock.getMonthsDiffs(Try_Now.Try_Started_DateTime, now);

                        string win_Streak_Text = "";

                        // Under one month, the next milestone follows fixed steps: 1 day, then day
                        // by day up to 7, then 14 days, 21 days and 1 month. The branches cover
                        // every value, and a negative difference falls into the 1-day case.
                        if (Time_Diff_Months <= 0) {

                            if (Time_Diff_Days > 21) {
                                win_Streak_Next = win_Streak_Next.AddMonths(1);
                                win_Streak_Text = "1 " + Translator.Instance["Month"];
                            } else if (Time_Diff_Days > 14) {
                                win_Streak_Next = win_Streak_Next.AddDays(21);
                                win_Streak_Text = "3 " + Translator.Instance["Weeks"];
                            } else if (Time_Diff_Days > 7) {
                                win_Streak_Next = win_Streak_Next.AddDays(14);
                                win_Streak_Text = "2 " + Translator.Instance["Weeks"];
                            } else if (Time_Diff_Days <= 1) {
                                win_Streak_Next = win_Streak_Next.AddDays(1);
                                win_Streak_Text = "1 " + Translator.Instance["Day"];
                            } else if (Time_Diff_Days <= 7) {
                                // Between 1 and 7 days the target is one day past the elapsed
                                // time. At 3.4 days the target is start + 4.4 days, the text reads
                                // "4 Days" after Math.Round, and the bar comes out at 3.4 / 4.4 ≈
                                // 0.7727.
                                win_Streak_Next = win_Streak_Next.AddDays(Time_Diff_Days + 1);
                                win_Streak_Text = Math.Round(Time_Diff_Days + 1) + " " + Translator.Instance["Days"];
                            }

                        } else {

                            // From one month on the targets are 3 months, 6 months, 1 year and
                            // then 5 years, all measured from the start date.
                            if (Time_Diff_Months >= 12) {
                                win_Streak_Next = win_Streak_Next.AddYears(5);
                                win_Streak_Text = "5 " + Translator.Instance["Years"];
                            } else if (Time_Diff_Months >= 6) {
                                win_Streak_Next = win_Streak_Next.AddMonths(12);
                                win_Streak_Text = "1 " + Translator.Instance["Year"];
                            } else if (Time_Diff_Months >= 3) {
                                win_Streak_Next = win_Streak_Next.AddMonths(6);
                                win_Streak_Text = "6 " + Translator.Instance["Months"];
                            } else if (Time_Diff_Months >= 1) {
                                win_Streak_Next = win_Streak_Next.AddMonths(3);
                                win_Streak_Text = "3 " + Translator.Instance["Months"];
                            }

                        }

                        TimeSpan online_time = now.Subtract(Try_Now.Try_Started_DateTime);
                        // Negating start − next gives next − start, the full length of the current
                        // milestone span, which is the denominator of the bar.
                        TimeSpan win_Streak_Time = Try_Now.Try_Started_DateTime.Subtract(win_Streak_Next) * -1;

                        Try_Win_Bar_Text = win_Streak_Text;

                        // The value is truncated, not rounded, to four decimals. At 10 days in,
                        // the span is 14 days: 10 / 14 = 0.714285…, which becomes 0.7142.
                        Try_Win_Bar = Math.Floor(online_time.TotalSeconds / win_Streak_Time.TotalSeconds * 10000) / 10000;

                        #region update StatusBar Bottom

                        // smokefree since
                        Try_Win_Smoke_Free_Since = BackCalculator.Range_Difference(Math.Round(online_time.TotalSeconds), 10);

                        // Rate × elapsed minutes × price per cigarette, rounded to 2 decimals,
                        // then formatted with "N2" (group separators in the current culture) and
                        // suffixed with the currency. At 20 per day and 0.40 each, one day (1440
                        // minutes) gives 20 × 0.40 = 8.00.
                        Try_Win_Money = Math.Round(Cigarettes_Per_Minute * online_time.TotalMinutes * Try_Now.Try_Calculate_Price_Per_Cigarette, 2).ToString("N2") + " " + Try_Now.Try_Price_Per_Box_Currency;

                        Try_Win_Lifetime = BackCalculator.Range_Difference(Math.Round(lifetime * online_time.TotalSeconds), 10);

                        // Rate × elapsed minutes, rounded to one decimal. At 20 per day, 12 hours
                        // (720 minutes) gives 10.0.
                        Try_Win_Not_Smoked_Cigarettes = Math.Round(Cigarettes_Per_Minute * online_time.TotalMinutes, 1).ToString("N1");

                        #endregion

                    }

                }

            });
        }


        public ICommand Try_Change_Command {
            get {
                return new Command(() => {
                    // Opens a layerTry_Change layer over the current page instead of switching
                    // menus.
                    CoreViewmodel.CoreLayerNavigation_Instance.Open(new ic_layer.layerTry_Change());
                });
            }
        }

        public ICommand Diary_Entry_Add_Command {
            get {
                return new Command(() => {
                    // Navigation happens first, then the diary entry page model opens its add
                    // view. This is the same pattern as Try_Add_View_Command.
                    CoreMenu.Navigate_To("menu_diary_entry");
                    Pagemodel_Holder.Pagemodel_Diary_Entry_Instance.Diary_Entry_Add_Show();
                });
            }
        }

        public ICommand Diary_Show_Command {
            get {
                return new Command(() => {
                    CoreMenu.Navigate_To("menu_diary");
                });
            }
        }

        public ICommand Tips_Show_Command {
            get {
                return new Command(() => {
                    CoreMenu.Navigate_To("menu_tips");
                });
            }
        }

        #endregion Props


    }
}
