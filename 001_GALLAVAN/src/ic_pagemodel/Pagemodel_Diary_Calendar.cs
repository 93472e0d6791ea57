/*
 * Backs the diary calendar view. From the shared global diary list it selects the entries of the
 * one month that begins at Diary_Calendar_Date, and turns each entry into a coloured date marker
 * for the calendar control. The constructor subscribes to the global model's PropertyChanged,
 * checks the try list and builds the first month. Later changes to the diary list, to the current
 * try or to Diary_Calendar_Date rebuild the month through Refresh_Diary_List, which publishes its
 * results on the main thread. Try data is read from the global model, while the month's entries,
 * markers and visibility flags are kept here. Dispose detaches the global subscription.
 */
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using EasyCalendarControl;
using GALLAVAN.ic_layer;
using GALLAVAN.ic_page;
using GALLAVAN.ic_viewmodel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GALLAVAN.ic_pagemodel
{
    public class Pagemodel_Diary_Calendar : INotifyPropertyChanged
    {
        bool Initialized = false;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Logs the name, then raises PropertyChanged through a local copy of the handler, so a
        /// concurrent unsubscribe cannot null it between the check and the call.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {

            CoreWSM.debug.CoreLog.debug("Pagemodel_Diary_Calendar OnPropertyChanged " + e.PropertyName, false);


            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Assigns and notifies only when the default equality comparer sees a different value. For
        /// reference types such as the marker list, that means a different object unless the type
        /// defines its own equality.
        /// </summary>
        protected void SetPropertyField<T>(string propertyName, ref T field, T newValue)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Removes the handler from the global model's PropertyChanged; until this runs, the global
        /// instance holds this object through its event.
        /// </summary>
        public void Dispose()
        {

            Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged -= Global_PropertyChanged;
        }



        public Pagemodel_Diary_Calendar()
        {

            if (Initialized == false)

            {

                Initialized = true;


                // Subscribes first, then builds the initial state: the try flags, and the entries
                // and markers of the month in Diary_Calendar_Date.
                Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged += Global_PropertyChanged;

                Try_List_OC_Check();

                Refresh_Diary_List();
            }

        }

        /// <summary>
        /// This is the marker list handed to the calendar control. Refresh_Diary_List replaces it
        /// with a newly built list rather than editing it, so the setter sees a new object and
        /// raises its change.
        /// </summary>
        Calendar_Date_Marker_List calendar_Date_Marker_List_Prepare = new Calendar_Date_Marker_List();


        public Calendar_Date_Marker_List Calendar_Date_Marker_List_Prepare
        {
            get
            {
                return calendar_Date_Marker_List_Prepare;
            }
            set
            {
                SetPropertyField("Calendar_Date_Marker_List_Prepare", ref calendar_Date_Marker_List_Prepare, value);
            }
        }





        /// <summary>
        /// A diary-list change or a current-try change rebuilds the month. A try-list change
        /// re-raises Try_List_OC before updating the picker flags. Other names are ignored, and
        /// exceptions go to CoreExceptionHandler.SentryException.
        /// </summary>
        private async void Global_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
                {
                CoreLog.debug("Pagemodel_Diary_Calendar Global_PropertyChanged " + e.PropertyName, false);

                switch (e.PropertyName)
                    {

                       

                        case "Diary_List_OC":
                        Refresh_Diary_List();
                        break;

                    case "Try_List_OC":
                        OnPropertyChanged(new PropertyChangedEventArgs("Try_List_OC"));
                        Try_List_OC_Check();
                        break;

                    case "Try_Now":
                         OnPropertyChanged(new PropertyChangedEventArgs("Try_Now"));
                    Refresh_Diary_List();
                        break;


                    }
                }
            catch (Exception ex)
                {
                CoreExceptionHandler.SentryException(ex);
                }

            }




        /// <summary>
        /// Keeps the entries whose Diary_Insert_DateTime lies in the half-open range from
        /// Diary_Calendar_Date to one month later. With the date at 1 March 00:00, an entry at 31
        /// March 23:59 is kept and one at 1 April 00:00 is not. A date that is not the first of a
        /// month at midnight would shift the window accordingly.
        /// </summary>
        private void Refresh_Diary_List()
        {

            CoreWSM.debug.CoreLog.debug("Pagemodel_Diary_Calendar Refresh_Diary_List " + Diary_Calendar_Date.ToString(),false);

            var Diary_List_OC_For_Date_Prepare = Pagemodel_Holder.Pagemodel_Global_Instance.Diary_List_OC.Where(x => x.Diary_Insert_DateTime >= Diary_Calendar_Date && x.Diary_Insert_DateTime < Diary_Calendar_Date.AddMonths(1)).ToList();

        



            CoreWSM.debug.CoreLog.debugJSON("Pagemodel_Diary_Calendar Refresh_Diary_List got", Diary_List_OC_For_Date_Prepare,false);

            Calendar_Date_Marker_List Calendar_Date_Marker_List_Temp = new Calendar_Date_Marker_List();

            



                foreach (viewmodelDiary_List_Row Diary_Row in Diary_List_OC_For_Date_Prepare)
                {
                CoreWSM.debug.CoreLog.debug("Pagemodel_Diary_Calendar Refresh_Diary_List has item " + Diary_Row.Diary_Insert_DateTime.ToString(), false);

                // The icon stays an empty string unless Diary_Did_Smoke is exactly 1, in which
                // case "fas-smoking" is used.
                var Icon_Prepare = "";

                  
                    if (Diary_Row.Diary_Did_Smoke == 1) Icon_Prepare = "fas-smoking";
                    
                // The colour comes from the application resource named "Desire" plus the desire
                // value, so a desire of 3 reads "Desire3", and that resource must hold a Color for
                // the cast to succeed. The marker date drops the time of day, so an entry at 14:30
                // marks its whole calendar day.
                Calendar_Date_Marker_List_Temp.Add(new Calendar_Date_Marker_Item() { BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["Desire" + Diary_Row.Diary_Desire.ToString()], Date = new DateTime(Diary_Row.Diary_Insert_DateTime.Year, Diary_Row.Diary_Insert_DateTime.Month, Diary_Row.Diary_Insert_DateTime.Day), Icon = Icon_Prepare });
 
                }




            // Filtering and marker building run on the calling thread. Only the property
            // assignments, which raise change events to bound views, are passed to the main
            // thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Diary_List_OC_For_Date = Diary_List_OC_For_Date_Prepare;
                Calendar_Date_Marker_List_Prepare = Calendar_Date_Marker_List_Temp;

                // The empty and list flags are kept opposite: 0 entries for the month shows the
                // empty message, and 1 or more shows the list.
                if (Diary_List_OC_For_Date.Count == 0)
                {
                    Diary_Is_Empty_Visible = true;
                    Diary_List_Visible = false;
                }
                else
                {
                    Diary_Is_Empty_Visible = false;
                    Diary_List_Visible = true;

                }

            });

        }





        /// <summary>
        /// One try or more shows the picker and hides the no-try frame; an empty list does the
        /// opposite.
        /// </summary>
        private void Try_List_OC_Check()
        {

            if (Try_List_OC.Count > 0)
            {
                Frame_No_Try_Added_Is_Visible = false;
                Try_Picker_Is_Visible = true;
            }
            else
            {
                Frame_No_Try_Added_Is_Visible = true;
                Try_Picker_Is_Visible = false;
            }
        }







        /// <summary>
        /// Reads and writes pass through to the shared current try in the global model; null writes
        /// are ignored.
        /// </summary>
        public viewmodelTry_List_Row Try_Now
        {
            get
            {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Try_Now;
            }

            set
            {
                if (value != null)
                {
                    Pagemodel_Holder.Pagemodel_Global_Instance.Try_Now = value;
                }
            }

        }




        bool frame_No_Try_Added_Is_Visible;

        public bool Frame_No_Try_Added_Is_Visible
        {
            get { return frame_No_Try_Added_Is_Visible; }
            set
            {
                SetPropertyField("Frame_No_Try_Added_Is_Visible", ref frame_No_Try_Added_Is_Visible, value);
            }
        }




        bool try_Picker_Is_Visible;

        public bool Try_Picker_Is_Visible
        {
            get { return try_Picker_Is_Visible; }
            set
            {
                SetPropertyField("Try_Picker_Is_Visible", ref try_Picker_Is_Visible, value);
            }
        }

        public ICommand Try_Add_Command
        {
            get
            {

                return new Xamarin.Forms.Command(() =>
                {
                    CoreWSM.CoreMenu.Navigate_To("menu_try");
                });
            }
        }

        public ObservableCollection<viewmodelTry_List_Row> Try_List_OC
        {
            get
            {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC;

            }

        }





        /// <summary>
        /// Navigates to the "menu_diary_entry" menu, then calls Diary_Entry_Add_Show on the shared
        /// Pagemodel_Diary_Entry_Instance.
        /// </summary>
        public ICommand Diary_Entry_Add_Command
        {
            get
            {

                return new Xamarin.Forms.Command(() =>
                {

                    CoreWSM.CoreMenu.Navigate_To("menu_diary_entry");

                    Pagemodel_Holder.Pagemodel_Diary_Entry_Instance.Diary_Entry_Add_Show();


                });
            }
        }







        /// <summary>
        /// Initialised to the first day of the current month at midnight, which is the form
        /// Refresh_Diary_List expects. Setting this property (the calendar's month buttons do)
        /// refreshes that month's entries and markers.
        /// </summary>
        DateTime diary_Calendar_Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        /// <summary>
        /// The setter runs Refresh_Diary_List on every assignment, even when the value is unchanged
        /// and no change event was raised. The refresh reads the new value because the field is
        /// stored first.
        /// </summary>
        public DateTime Diary_Calendar_Date
        {
            get { return diary_Calendar_Date; }
            set
            {
                SetPropertyField("Diary_Calendar_Date", ref diary_Calendar_Date, value);
                Refresh_Diary_List();
            }
        }




        /// <summary>
        /// Replaced as a whole on each refresh and never edited in place, so the setter raises a
        /// change for each new filtered list.
        /// </summary>
        List<viewmodelDiary_List_Row> diary_List_OC_For_Date = new List<viewmodelDiary_List_Row>();

        public List<viewmodelDiary_List_Row> Diary_List_OC_For_Date
        {
            get { return diary_List_OC_For_Date; }
            set
            {
                SetPropertyField("Diary_List_OC_For_Date", ref diary_List_OC_For_Date, value);
            }
        }






        /// <summary>
        /// This flag and diary_List_Visible are static fields, so their values are shared by every
        /// instance of this class, while the change events are raised on the instance that sets
        /// them.
        /// </summary>
        static bool diary_Is_Empty_Visible = true;

        public bool Diary_Is_Empty_Visible
        {
            get { return diary_Is_Empty_Visible; }
            set
            {
                SetPropertyField("Diary_Is_Empty_Visible", ref diary_Is_Empty_Visible, value);
            }
        }



        static bool diary_List_Visible = false;

        public bool Diary_List_Visible
        {
            get { return diary_List_Visible; }
            set
            {
                SetPropertyField("Diary_List_Visible", ref diary_List_Visible, value);
            }
        }



    }

}
