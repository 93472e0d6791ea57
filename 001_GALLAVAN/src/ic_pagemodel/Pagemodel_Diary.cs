/*
 * Backs the diary page by reading the current try, the try list and the diary list straight from
 * the shared Pagemodel_Holder.Pagemodel_Global_Instance rather than keeping copies. The
 * constructor subscribes to the global model's PropertyChanged and runs the three check methods
 * once. After that, Global_PropertyChanged reruns the matching check and re-raises the change
 * under this model's own property names, so bindings on the page refresh. The checks turn list
 * counts and the try status into visibility flags, and the commands navigate, open the try-change
 * layer or mark the current try's diary rows for deletion. Dispose detaches the subscription;
 * until it runs, the global model keeps a reference to this instance through its event.
 */
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using GALLAVAN.ic_layer;
using GALLAVAN.ic_page;
using GALLAVAN.ic_viewmodel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GALLAVAN.ic_pagemodel
{
    public class Pagemodel_Diary : INotifyPropertyChanged
    {

        bool Initialized = false;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Logs the property name, then raises PropertyChanged through a local copy of the handler,
        /// so an unsubscribe on another thread between the null check and the call cannot leave it
        /// null.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {

            CoreWSM.debug.CoreLog.debug("Pagemodel_Diary OnPropertyChanged " + e.PropertyName, false);


            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Stores newValue and raises a change only when EqualityComparer&lt;T&gt;.Default finds it
        /// different from the stored value; setting Try_Picker_Is_Visible to true twice in a row
        /// therefore raises one event, not two.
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
        /// Detaches from the global model's PropertyChanged; without this the global instance keeps
        /// this object alive and keeps calling Global_PropertyChanged on it.
        /// </summary>
        public void Dispose()
        {

            Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged -= Global_PropertyChanged;
        }



        public Pagemodel_Diary()
        {

            if (Initialized == false)

            {

                Initialized = true;


                // The subscription keeps the flags in step from now on, and the three checks below
                // give them their first values from the current global state.
                Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged += Global_PropertyChanged;

                Try_List_OC_Check();
                Try_Check();
                Diary_List_OC_Check();


            }

        }

        /// <summary>
        /// Maps a global property name to the local check that depends on it, then re-raises the
        /// name here, because this model forwards the global values and has no change events of its
        /// own for them. Names not listed are ignored, and any exception is handed to
        /// CoreExceptionHandler.SentryException instead of leaving this handler.
        /// </summary>
        private async void Global_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            try
            {
                CoreLog.debug("Pagemodel_Diary Global_PropertyChanged " + e.PropertyName);

                switch (e.PropertyName)
                {

                    case "Diary_List_OC":
                        Diary_List_OC_Check();
                        OnPropertyChanged(new PropertyChangedEventArgs("Diary_List_OC"));

                        break;

                    case "Try_List_OC":
                        Try_List_OC_Check();
                        OnPropertyChanged(new PropertyChangedEventArgs("Try_List_OC"));
                        break;


                    case "Try_Now":

                        Try_Check();

                        OnPropertyChanged(new PropertyChangedEventArgs("Try_Now"));

                        // Try_Title_Text and the Person_* values are computed from Try_Now and
                        // have no backing fields, so their change events are raised here whenever
                        // the current try changes.
                        OnPropertyChanged(new PropertyChangedEventArgs("Try_Title_Text"));

                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Name"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Sex"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Birth_Date_Text"));
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_Picture_ImageSource"));

                        break;


                }
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }

        }

        /// <summary>
        /// Shows the add-entry button only while the current try's Try_Status is exactly "Active";
        /// any other status hides it. With no current try the flag keeps its previous value, which
        /// is false for a new instance.
        /// </summary>
        public void Try_Check()
        {
            CoreLog.debug("Pagemodel_Diary Try_Check");

            if (Try_Now != null)
            {

                if (Try_Now.Try_Status == "Active")
                {
                    Diary_Entry_Add_Is_Visible = true;

                }
                else
                {
                    Diary_Entry_Add_Is_Visible = false;

                }


            }
        }


        /// <summary>
        /// The picker and the no-try frame always get opposite values: one try or more shows the
        /// picker, and an empty list shows the frame.
        /// </summary>
        public void Try_List_OC_Check()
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
        /// With 0 diary rows the empty message shows and the list hides; with 1 or more it is the
        /// reverse.
        /// </summary>
        public void Diary_List_OC_Check()
        {

            if (Diary_List_OC.Count > 0)
            {
                Diary_Is_Empty_Visible = false;
                Diary_List_Visible = true;
            }
            else
            {
                Diary_Is_Empty_Visible = true;
                Diary_List_Visible = false;

            }

        }



        /// <summary>
        /// Reads and writes pass through to the global model, so every page model that shares it
        /// sees the same current try. A null assignment is ignored and leaves the current try as it
        /// was.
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

        /// <summary>
        /// This getter and the person getters below fall back to an empty string when there is no
        /// current try, so a binding never dereferences a null try.
        /// </summary>
        public string Try_Title_Text
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.Try_Title_Text;

                else
                {
                    return "";
                }

            }

        }

        public string Person_Name
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Name;

                else
                {
                    return "";
                }


            }

        }

        public string Person_Sex
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Sex;

                else
                {
                    return "";
                }

            }

        }

        public string Person_Birth_Date_Zodiac
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac;

                else
                {
                    return "";
                }

            }

        }

        public string Person_Birth_Date_Zodiac_Icon
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac_Icon;

                else
                {
                    return "";
                }

            }

        }




        public string Person_Birth_Date_Text
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Text;

                else
                {
                    return "";
                }

            }

        }

        /// <summary>
        /// The empty-string fallback becomes an ImageSource through ImageSource's implicit
        /// conversion from string.
        /// </summary>
        public ImageSource Person_Picture_ImageSource
        {
            get
            {
                if (Try_Now != null)
                    return Try_Now.ViewmodelPerson_List_Row_Data.Person_Picture_ImageSource;

                else
                {
                    return "";
                }
            }
        }











        /// <summary>
        /// The visibility backing fields are written only through SetPropertyField, which raises
        /// the change event for the bound view.
        /// </summary>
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

        /// <summary>
        /// A new Command is built on every read of this property; it only navigates to the
        /// "menu_try" menu.
        /// </summary>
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




        /// <summary>
        /// The status is checked again at execution time, because the button's visibility may lag
        /// behind a status change; without a current try the advice is shown as well.
        /// </summary>
        public ICommand Diary_Entry_Add_Command
        {
            get
            {

                return new Xamarin.Forms.Command(() =>
                {
                    if (Try_Now != null && Try_Now.Try_Status == "Active")
                      {
                            CoreWSM.CoreMenu.Navigate_To("menu_diary_entry");
                            Pagemodel_Holder.Pagemodel_Diary_Entry_Instance.Diary_Entry_Add_Show();
                    }
                      else
                      {
                            CoreWSM.CoreAlert.Dialog(Translator.Instance["Try_Is_Canceled_Advice"]);
                      }




                });
            }
        }



        bool diary_Entry_Add_Is_Visible;

        public bool Diary_Entry_Add_Is_Visible
        {
            get { return diary_Entry_Add_Is_Visible; }
            set
            {
                SetPropertyField("Diary_Entry_Add_Is_Visible", ref diary_Entry_Add_Is_Visible, value);
            }
        }


        /// <summary>
        /// Both lists are the global model's own collections, not copies. The count-based checks
        /// rerun only when the global model raises the collection's property name.
        /// </summary>
        public ObservableCollection<viewmodelTry_List_Row> Try_List_OC
        {
            get
            {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC;

            }

        }

        public ObservableCollection<viewmodelDiary_List_Row> Diary_List_OC
        {
            get
            {
                return Pagemodel_Holder.Pagemodel_Global_Instance.Diary_List_OC;

            }

        }


        bool diary_List_Visible;

        public bool Diary_List_Visible
        {
            get { return diary_List_Visible; }
            set
            {
                SetPropertyField("Diary_List_Visible", ref diary_List_Visible, value);
            }
        }




        /// <summary>
        /// Starts true, so the empty message shows until Diary_List_OC_Check has set the flags.
        /// </summary>
        bool diary_Is_Empty_Visible = true;

        public bool Diary_Is_Empty_Visible
        {
            get { return diary_Is_Empty_Visible; }
            set
            {
                SetPropertyField("Diary_Is_Empty_Visible", ref diary_Is_Empty_Visible, value);
            }
        }


        /// <summary>
        /// The work sits in the command handed to CoreAlert.Question together with the question
        /// texts and the yes and no labels. Try_Now is read inside that command, so the try that is
        /// current when it runs is the one affected, and nothing happens if there is none at that
        /// moment.
        /// </summary>
        public ICommand Diary_Delete_All_Do_Command
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {


                  

                    CoreWSM.CoreAlert.Question(Translator.Instance["Delete_All_Diary_Entries"], Translator.Instance["Delete_All_Saved_Diary_Shure"], Translator.Instance["Yes"], Translator.Instance["No"], new Xamarin.Forms.Command(() =>
                    {
                        if (Try_Now != null)
                        {
                            // Rows are not removed. Every diary_list row with the current Try_ID
                            // gets Diary_Status_For_Server set to "Delete" and
                            // Diary_Last_Server_Sync_DateTime set to DateTime.MinValue, with the
                            // values bound to the ? placeholders in order.
                            CoreWSM.CoreDB.Execute("update diary_list set Diary_Status_For_Server=?, Diary_Last_Server_Sync_DateTime=? where Try_ID=?", "Delete", DateTime.MinValue, Try_Now.Try_ID);


                            // Reports the change to the diary_list table, with true as the second
                            // argument, through the IList_Data_Manager service resolved from
                            // DependencyService.
                            DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string>() { "diary_list" }, true);
                        }
                    }));




                });
            }
        }


        /// <summary>
        /// Opens a new layerTry_Change instance on the core layer navigation each time the command
        /// runs.
        /// </summary>
        public ICommand Try_Change_Command
        {
            get
            {

                return new Xamarin.Forms.Command(() =>
                {
                    CoreWSM.CoreViewmodel.CoreLayerNavigation_Instance.Open(new layerTry_Change());
                });
            }
        }

    }



}
