/*
 * Backs a form page for adding, editing, deleting and canceling try_list records, each tied to a
 * person and holding smoking figures plus results from BackCalculator. The try list and the person
 * list live in the shared Pagemodel_Holder.Pagemodel_Global_Instance; this class subscribes to its
 * change events, relays them to its own bindings and re-runs checks that switch between the add
 * form and the list box, and between the person picker and a no-person frame. Numeric inputs are
 * kept as text for entry fields, with Plus and Minus commands and parse getters that turn them
 * into numbers at save time. Try_Add_Show or Try_Edit_Show fill the form, then Try_Add or Try_Edit
 * validate it, write to CoreDB and notify IList_Data_Manager under the key "try_list". Many
 * visibility flags use static fields, so every instance reads and writes the same values.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;

using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using CoreWSM;

using GALLAVAN.ic_viewmodel;
using GALLAVAN.ic_db;
using GALLAVAN.ic_class;
using GALLAVAN.ic_layer;

namespace GALLAVAN.ic_pagemodel
{
    public class Pagemodel_Try : INotifyPropertyChanged
    {
        private bool Initialized;

        /// <summary>
        /// Row currently loaded into the form for editing, or null while adding. Try_Edit_Show sets
        /// it; Try_Add_Show, Try_Edit and Try_Edit_Cancel_Command clear it. Try_Delete, Try_Cancel
        /// and Try_Cancel_Do_Command act only when it is non-null.
        /// </summary>
        public viewmodelTry_List_Row Try_List_Row_Data = null;

        #region INotifyPropertyChanged
        /*********************************************************************/
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Logs each event name through CoreLog.debug before raising it, so every notification from
        /// this class, including the relayed global ones, appears in the debug log.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            CoreLog.debug("Pagemodel_Try OnPropertyChanged " + e.PropertyName);
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stores and notifies only when the value differs under EqualityComparer&lt;T&gt;.Default;
        /// for a reference type such as viewmodelPerson_List_Row that is reference equality unless
        /// the type overrides Equals. When the ref points at a static field, a change made through
        /// one instance raises the event only on that instance, while other instances see the new
        /// value without an event.
        /// </summary>
        protected void SetPropertyField<T>(string propertyName, ref T field, T newValue)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Detaches Global_PropertyChanged from the shared instance. The class does not list
        /// IDisposable among its interfaces, so this must be called explicitly; until then the
        /// shared instance holds a reference to this object through the handler and keeps relaying
        /// events to it.
        /// </summary>
        public void Dispose()
        {
            Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged -= Global_PropertyChanged;
        }

        /// <summary>
        /// Sets the initial form and picker state from the shared collections as they are at
        /// construction, then subscribes so later changes to those collections update the state
        /// again.
        /// </summary>
        public Pagemodel_Try()
        {
            try
            {
                if (this.Initialized == false)
                {
                    this.Initialized = true;

                    // The try check runs first, so with an empty try list Try_Add_Show may select
                    // the first person before the person check sets the picker flags.
                    Try_List_OC_Check();
                    Person_List_OC_Check();

                    Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged += Global_PropertyChanged;
                }
            }
            catch (Exception e)
            {
                // A failure here is reported and swallowed, so the object is still created,
                // possibly without the event subscription.
                CoreExceptionHandler.SentryException(e, true);
            }
        }

        /// <summary>
        /// Relays only the two collection names this page binds to; any other global property
        /// change is logged and ignored. The own event is raised before the check, so bindings
        /// re-read the collection before the visibility flags change.
        /// </summary>
        private async void Global_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                CoreLog.debug("Pagemodel_Try Global_PropertyChanged " + e.PropertyName);
                                
                switch (e.PropertyName)
                {
                    case "Try_List_OC":
                        OnPropertyChanged(new PropertyChangedEventArgs("Try_List_OC"));
                        // When the shared try list becomes empty, this reopens the add form
                        // through Try_Add_Show, which overwrites every field with defaults.
                        Try_List_OC_Check();
                        break;
                    case "Person_List_OC":
                        OnPropertyChanged(new PropertyChangedEventArgs("Person_List_OC"));
                        Person_List_OC_Check();
                        break;
                }
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex, true);
            }
        }

        /// <summary>
        /// An empty try list opens the add form; a non-empty one hides the form and shows the list
        /// box. The non-empty branch also closes an add or edit form that is open when a global
        /// list change arrives, without touching Try_Add_New_Button_Visible.
        /// </summary>
        private void Try_List_OC_Check()
        {
            if (Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC.Count == 0)
            {
                this.Try_Add_Show();
            }
            else
            {
                this.Try_Form_Visible = false;
                this.Try_List_Box_Visible = true;
            }
        }

        /// <summary>
        /// Keeps exactly one of the person picker and the no-person frame visible, based on whether
        /// the shared person list has any entries.
        /// </summary>
        private void Person_List_OC_Check()
        {
            if (Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC.Count == 0)
            {
                this.Person_Picker_Is_Visible = false;
                this.Frame_No_Person_Added_Is_Visible = true;
            }
            else
            {
                this.Person_Picker_Is_Visible = true;
                this.Frame_No_Person_Added_Is_Visible = false;
            }
        }

        // Bindable Property
        private static bool try_Form_Visible = false;
        /// <summary>
        /// Backed by a static field, as are the other properties whose fields are declared static,
        /// so the value is shared by all Pagemodel_Try instances and outlives any one of them.
        /// </summary>
        public bool Try_Form_Visible
        {
            get => try_Form_Visible;
            set => SetPropertyField("Try_Form_Visible", ref try_Form_Visible, value);
        }

        // Bindable Property
        private static string try_Form_Title_Text = Translator.Instance["Add_New_Person"];
        /// <summary>
        /// The initial text is read from Translator once, when the static field is initialized;
        /// Try_Add_Show and Try_Edit_Show overwrite it with their own keys before showing the form.
        /// </summary>
        public string Try_Form_Title_Text
        {
            get => try_Form_Title_Text;
            set => SetPropertyField("Try_Form_Title_Text", ref try_Form_Title_Text, value);
        }

        // Bindable Property
        private static bool frame_No_Person_Added_Is_Visible = false;
        public bool Frame_No_Person_Added_Is_Visible
        {
            get => frame_No_Person_Added_Is_Visible;
            set => SetPropertyField("Frame_No_Person_Added_Is_Visible", ref frame_No_Person_Added_Is_Visible, value);
        }

        // Bindable Property
        private static bool person_Picker_Is_Visible = false;
        public bool Person_Picker_Is_Visible
        {
            get => person_Picker_Is_Visible;
            set => SetPropertyField("Person_Picker_Is_Visible", ref person_Picker_Is_Visible, value);
        }

        /// <summary>
        /// Passthrough to the shared collection with no setter; its change events reach this page's
        /// bindings only through the relay in Global_PropertyChanged.
        /// </summary>
        public ObservableCollection<viewmodelPerson_List_Row> Person_List_OC
        {
            get => Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC;
        }

        // Bindable Property
        private static viewmodelPerson_List_Row person_List_Selected = null;
        /// <summary>
        /// Static, so a selection survives across instances. Try_Add_Show replaces it only when the
        /// person list has entries, and Try_Edit_Show only when a person matches, so otherwise the
        /// earlier selection, possibly null, stays.
        /// </summary>
        public viewmodelPerson_List_Row Person_List_Selected
        {
            get => person_List_Selected;
            set => SetPropertyField("Person_List_Selected", ref person_List_Selected, value);
        }

        // Command
        public ICommand Person_Add_Command
        {
            // Each read of the property builds a new Command; the same holds for every command
            // property in this class. This one navigates to the "menu_person" menu through
            // CoreMenu.
            get => new Command(() =>
            {
                CoreMenu.Navigate_To("menu_person");
            });
        }

        // Bindable Property
        private DateTime try_Started_Entry = DateTime.Now;
        /// <summary>
        /// Instance field set to local time when the object is created; it stays in local time
        /// while edited and is converted to UTC only when saved.
        /// </summary>
        public DateTime Try_Started_Entry
        {
            get => this.try_Started_Entry;
            set => SetPropertyField("Try_Started_Entry", ref this.try_Started_Entry, value);
        }
        /// <summary>
        /// Computed on each read as the current local time plus ten minutes, e.g. a read at 14:00
        /// gives 14:10; no change event is raised for it, so a binding sees a new value only when
        /// it reads again.
        /// </summary>
        public DateTime Try_Started_Max_Entry
        {
            get => DateTime.Now.AddMinutes(10);
        }

        // Bindable Property
        private string try_Cigarettes_Used_Per_Day_Entry = "20";
        /// <summary>
        /// Stores the text as typed, including blank or non-numeric text; only text that
        /// Int32.TryParse reads as a negative number is replaced by "0", e.g. "-4" becomes "0". The
        /// inequality test runs before that clamp, so setting "-4" while the field already holds
        /// "0" still raises a change event.
        /// </summary>
        public string Try_Cigarettes_Used_Per_Day_Entry
        {
            get => this.try_Cigarettes_Used_Per_Day_Entry;
            set
            {
                if (this.try_Cigarettes_Used_Per_Day_Entry != value)
                {
                    int number;
                    if (Int32.TryParse(value, out number))
                    {
                        if (number < 0)
                        {
                            value = "0";
                        }
                    }

                    this.try_Cigarettes_Used_Per_Day_Entry = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Try_Cigarettes_Used_Per_Day_Entry"));
                }
            }
        }
        /// <summary>
        /// Int32.Parse with the current culture throws on blank, non-numeric or out-of-range text,
        /// e.g. "" or "12a"; Try_Add and Try_Edit read it only after their checks, and any throw
        /// ends in their catch block.
        /// </summary>
        public int Try_Cigarettes_Used_Per_Day_Entry_Int
        {
            get => Int32.Parse(this.try_Cigarettes_Used_Per_Day_Entry);
        }
        // Command
        public ICommand Try_Cigarettes_Used_Per_Day_Plus
        {
            get => new Command(() =>
            {
                // Blank or non-numeric text is treated as 0 before adding, so Plus on it gives "1".
                // This writes the backing field directly, without raising a change event, because
                // the setter call just below raises one.
                if(Int32.TryParse(this.try_Cigarettes_Used_Per_Day_Entry, out _) == false)
                {
                    this.try_Cigarettes_Used_Per_Day_Entry = "0";
                }
                // Example: "20" gives "21". The new value goes through the setter, so its clamp
                // and change event apply.
                this.Try_Cigarettes_Used_Per_Day_Entry = (Int32.Parse(this.try_Cigarettes_Used_Per_Day_Entry) + 1).ToString();
            });
        }
        // Command
        public ICommand Try_Cigarettes_Used_Per_Day_Minus
        {
            // Same pattern as Plus. From "0" the result "-1" is clamped back to "0" by the setter,
            // so the buttons do not take this counter below zero.
            get => new Command(() =>
            {
                if (Int32.TryParse(this.try_Cigarettes_Used_Per_Day_Entry, out _) == false)
                {
                    this.try_Cigarettes_Used_Per_Day_Entry = "0";
                }
                this.Try_Cigarettes_Used_Per_Day_Entry = (Int32.Parse(this.try_Cigarettes_Used_Per_Day_Entry) - 1).ToString();
            });
        }

        // Bindable Property
        private string try_Cigarettes_In_Box_Entry = "24";
        /// <summary>
        /// Same rules as Try_Cigarettes_Used_Per_Day_Entry. Its number becomes the divisor for the
        /// price per cigarette in Try_Add and Try_Edit, where the text "0" is rejected first.
        /// </summary>
        public string Try_Cigarettes_In_Box_Entry
        {
            get => this.try_Cigarettes_In_Box_Entry;
            set
            {
                if (this.try_Cigarettes_In_Box_Entry != value)
                {
                    int number;
                    if (Int32.TryParse(value, out number))
                    {
                        if (number < 0)
                        {
                            value = "0";
                        }
                    }

                    this.try_Cigarettes_In_Box_Entry = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Try_Cigarettes_In_Box_Entry"));
                }
            }
        }
        /// <summary>
        /// Reads through the property rather than the field; both return the same stored text, with
        /// the same parse failures as the other integer getters.
        /// </summary>
        public int Try_Cigarettes_In_Box_Entry_Int
        {
            get => Int32.Parse(this.Try_Cigarettes_In_Box_Entry);
        }
        // Command
        public ICommand Try_Cigarettes_In_Box_Plus
        {
            get => new Command(() =>
            {
                // Here blank or non-numeric text goes through the setter, which raises an event
                // for "0" before the event for "1".
                if (Int32.TryParse(this.Try_Cigarettes_In_Box_Entry, out _) == false)
                {
                    this.Try_Cigarettes_In_Box_Entry = "0";
                }
                // Example: "24" gives "25".
                this.Try_Cigarettes_In_Box_Entry = (Int32.Parse(this.Try_Cigarettes_In_Box_Entry) + 1).ToString();
            });
        }
        // Command
        public ICommand Try_Cigarettes_In_Box_Minus
        {
            // From "0" the computed "-1" is clamped to "0" by the setter, as with the other Minus
            // commands.
            get => new Command(() =>
            {
                if (Int32.TryParse(this.Try_Cigarettes_In_Box_Entry, out _) == false)
                {
                    this.Try_Cigarettes_In_Box_Entry = "0";
                }
                this.Try_Cigarettes_In_Box_Entry = (Int32.Parse(this.Try_Cigarettes_In_Box_Entry) - 1).ToString();
            });
        }

        // Bindable Property
        private string try_Price_Per_Box_Entry = "0";
        /// <summary>
        /// Same clamp as the integer fields, but with Double.TryParse, so decimal text is accepted;
        /// both parsing and the ToString in the commands follow the current culture's decimal
        /// separator.
        /// </summary>
        public string Try_Price_Per_Box_Entry
        {
            get => this.try_Price_Per_Box_Entry;
            set
            {
                if (this.try_Price_Per_Box_Entry != value)
                {
                    double number;
                    if (Double.TryParse(value, out number))
                    {
                        if (number < 0)
                        {
                            value = "0";
                        }
                    }

                    this.try_Price_Per_Box_Entry = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Try_Price_Per_Box_Entry"));
                }
            }
        }
        /// <summary>
        /// Double.Parse with the current culture; throws on blank or non-numeric text, like the
        /// integer getters.
        /// </summary>
        public double Try_Price_Per_Box_Entry_Double
        {
            get => Double.Parse(this.Try_Price_Per_Box_Entry);
        }
        // Command
        public ICommand Try_Price_Per_Box_Plus
        {
            // Steps by 0.10 in double arithmetic and writes the result back as text, e.g. "0"
            // gives "0.1" in a culture whose decimal separator is a dot.
            get => new Command(() =>
            {
                if (Double.TryParse(this.Try_Price_Per_Box_Entry, out _) == false)
                {
                    this.Try_Price_Per_Box_Entry = "0";
                }
                this.Try_Price_Per_Box_Entry = (Double.Parse(this.Try_Price_Per_Box_Entry) + 0.10).ToString();
            });
        }
        // Command
        public ICommand Try_Price_Per_Box_Minus
        {
            // A price below 0.10, e.g. "0.05", would go negative and is clamped to "0" by the
            // setter.
            get => new Command(() =>
            {
                if (Double.TryParse(this.Try_Price_Per_Box_Entry, out _) == false)
                {
                    this.Try_Price_Per_Box_Entry = "0";
                }
                this.Try_Price_Per_Box_Entry = (Double.Parse(this.Try_Price_Per_Box_Entry) - 0.10).ToString();
            });
        }

        // Bindable Property
        private string try_Price_Per_Box_Currency_Entry = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        /// <summary>
        /// Defaults to the current culture's currency symbol at construction, and Try_Add_Show
        /// resets it the same way; only blank text fails validation.
        /// </summary>
        public string Try_Price_Per_Box_Currency_Entry
        {
            get => this.try_Price_Per_Box_Currency_Entry;
            set => SetPropertyField("Try_Price_Per_Box_Currency_Entry", ref this.try_Price_Per_Box_Currency_Entry, value);
        }

        // Bindable Property
        private string try_Years_Smoked_Entry = "5";
        /// <summary>
        /// Same text, clamp and change-event rules as the other integer entries.
        /// </summary>
        public string Try_Years_Smoked_Entry
        {
            get => this.try_Years_Smoked_Entry;
            set
            {
                if (this.try_Years_Smoked_Entry != value)
                {
                    int number;
                    if (Int32.TryParse(value, out number))
                    {
                        if (number < 0)
                        {
                            value = "0";
                        }
                    }

                    this.try_Years_Smoked_Entry = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Try_Years_Smoked_Entry"));
                }
            }
        }
        /// <summary>
        /// Same parse failures as the other integer getters; read only after validation.
        /// </summary>
        public int Try_Years_Smoked_Entry_Int
        {
            get => Int32.Parse(this.try_Years_Smoked_Entry);
        }
        // Command
        public ICommand Try_Years_Smoked_Plus
        {
            // Example: "5" gives "6".
            get => new Command(() =>
            {
                if (Int32.TryParse(this.Try_Years_Smoked_Entry, out _) == false)
                {
                    this.Try_Years_Smoked_Entry = "0";
                }
                this.Try_Years_Smoked_Entry = (Int32.Parse(this.Try_Years_Smoked_Entry) + 1).ToString();
            });
        }
        // Command
        public ICommand Try_Years_Smoked_Minus
        {
            // From "0" the computed "-1" is clamped to "0" by the setter.
            get => new Command(() =>
            {
                if (Int32.TryParse(this.Try_Years_Smoked_Entry, out _) == false)
                {
                    this.Try_Years_Smoked_Entry = "0";
                }
                this.Try_Years_Smoked_Entry = (Int32.Parse(this.Try_Years_Smoked_Entry) - 1).ToString();
            });
        }

        // Bindable Property
        private string try_Advice_Entry = "";
        /// <summary>
        /// Free text with no validation; Try_Edit_Show copies the stored row's value into it.
        /// </summary>
        public string Try_Advice_Entry
        {
            get => this.try_Advice_Entry;
            set => SetPropertyField("Try_Advice_Entry", ref this.try_Advice_Entry, value);
        }

        // Bindable Property
        private static bool try_Form_Is_Add_Visible = false;
        /// <summary>
        /// Paired with Try_Form_Is_Edit_Visible: Try_Add_Show turns add on and edit off,
        /// Try_Edit_Show does the reverse, and the save, delete and edit-cancel paths set add back
        /// on.
        /// </summary>
        public bool Try_Form_Is_Add_Visible
        {
            get => try_Form_Is_Add_Visible;
            set => SetPropertyField("Try_Form_Is_Add_Visible", ref try_Form_Is_Add_Visible, value);
        }
        // Bindable Property
        private static bool try_Add_New_Button_Visible = true;
        /// <summary>
        /// Hidden by Try_Add_Show and Try_Edit_Show, and shown again by Try_Add, Try_Edit, the
        /// delete confirmation and Try_Edit_Cancel_Command.
        /// </summary>
        public bool Try_Add_New_Button_Visible
        {
            get => try_Add_New_Button_Visible;
            set => SetPropertyField("Try_Add_New_Button_Visible", ref try_Add_New_Button_Visible, value);
        }
        // Bindable Property
        private static bool try_Form_Is_Edit_Visible = false;
        public bool Try_Form_Is_Edit_Visible
        {
            get => try_Form_Is_Edit_Visible;
            set => SetPropertyField("Try_Form_Is_Edit_Visible", ref try_Form_Is_Edit_Visible, value);
        }
        // Bindable Property
        private static bool try_Form_Delete_Button_Visible = false;
        /// <summary>
        /// Shown only by Try_Edit_Show; Try_Add_Show hides it.
        /// </summary>
        public bool Try_Form_Delete_Button_Visible
        {
            get => try_Form_Delete_Button_Visible;
            set => SetPropertyField("Try_Form_Delete_Button_Visible", ref try_Form_Delete_Button_Visible, value);
        }

        // Bindable Property
        private static bool try_List_Box_Visible = true;
        /// <summary>
        /// Set true by Try_List_OC_Check when the shared list has entries; nothing in this class
        /// sets it false.
        /// </summary>
        public bool Try_List_Box_Visible
        {
            get => try_List_Box_Visible;
            set => SetPropertyField("Try_List_Box_Visible", ref try_List_Box_Visible, value);
        }

        /// <summary>
        /// Reads the shared collection. Assigning does not replace it; the setter only raises
        /// change events for these four names so bindings read them again.
        /// </summary>
        public ObservableCollection<viewmodelTry_List_Row> Try_List_OC
        {
            get => Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC;
            set
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Frame_No_Try_Added"));
                OnPropertyChanged(new PropertyChangedEventArgs("Try_List_OC"));
                OnPropertyChanged(new PropertyChangedEventArgs("Try_Name_Picker_Is_Visible"));
                OnPropertyChanged(new PropertyChangedEventArgs("Try_Now"));
            }
        }

        // Command
        public ICommand Try_Add_Show_Command
        {
            // Opens the add form with default values, dropping any row that was being edited.
            get => new Command(() =>
            {
                Try_Add_Show();
            });
        }

        // Command
        public ICommand Try_Add_Do_Command
        {
            // Runs Try_Add, which validates and inserts.
            get => new Command(() =>
            {
                Try_Add();
            });
        }

        // Command
        public ICommand Try_Edit_Do_Command
        {
            // Runs Try_Edit, which validates and updates the row loaded by Try_Edit_Show.
            get => new Command(() =>
            {
                Try_Edit();
            });
        }
        // Command
        public ICommand Try_Edit_Cancel_Command
        {
            // Closes the form without saving and drops the edited row. The entry values stay as
            // they are until the next Try_Add_Show or Try_Edit_Show overwrites them.
            get => new Command(() =>
            {
                this.Try_List_Row_Data = null;
                Try_Add_New_Button_Visible = true;
                Try_Form_Is_Add_Visible = true;
                Try_Form_Is_Edit_Visible = false;
                Try_Form_Visible = false;
            });
        }

        // Command
        public ICommand Try_Delete_Do_Command
        {
            get => new Command(() =>
            {
                Try_Delete();
            });
        }

        // Command
        public ICommand Try_Cancel_Do_Command
        {
            // Opens a layerTry_Cancel through CoreViewmodel.CoreLayerNavigation_Instance; with no
            // edited row the command does nothing.
            get => new Command(() =>
            {
                if (this.Try_List_Row_Data != null)
                {
                    CoreViewmodel.CoreLayerNavigation_Instance.Open(new layerTry_Cancel());
                }
            });
        }

        /// <summary>
        /// Asks for confirmation, then flags the edited row with Try_Status_For_Server "Delete" and
        /// saves it with CoreDB.Update. The row is updated, not removed, and its Try_Status is left
        /// as it was. With Try_List_Row_Data null nothing happens.
        /// </summary>
        public void Try_Delete()
        {
            CoreLog.debug("Pagemodel_Try Try_Delete start");
            try
            {
                // Checks
                // + There has to be some data to delete
                string Error_String = "";
                if (this.Try_List_Row_Data != null && Error_String == "")
                {
                    CoreLog.debug("Pagemodel_Try Try_Delete question");
                    // The texts come from Translator; the Command passed last holds the work done
                    // for the confirming answer.
                    CoreAlert.Question(Translator.Instance["Are_You_Sure"], Translator.Instance["Try_Sure_Text"], Translator.Instance["Yes"], Translator.Instance["No"], new Command(() =>
                    {
                        CoreLog.debug("Pagemodel_Try Try_Delete run");
                        // The lambda reads Try_List_Row_Data when it runs, not when the question
                        // is shown.
                        this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Status_For_Server = "Delete";
                        // Resets the last sync time to DateTime.MinValue, as every save path in
                        // this class does after changing a row.
                        this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Last_Server_Sync_DateTime = DateTime.MinValue;
                        CoreDB.Update(this.Try_List_Row_Data.Table_Try_To_Edit_Data);
                        // Notifies the IList_Data_Manager service under the key "try_list", as
                        // every save path here does; Try_List_OC itself is not edited in this
                        // class.
                        DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "try_list" });

                        this.Try_Add_New_Button_Visible = true;
                        this.Try_Form_Is_Add_Visible = true;
                        this.Try_Form_Is_Edit_Visible = false;
                        this.Try_Form_Visible = false;
                    }));
                }
                else if (Error_String != "")
                {
                    CoreAlert.Dialog(Error_String.Substring(1));
                }
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        /// <summary>
        /// Clears the edited row and writes defaults through the setters: 20 per day, 24 in a box,
        /// price "0", the culture's currency symbol, 5 years, no advice and the current local time.
        /// Each setter raises its event only if the value actually changes.
        /// </summary>
        public void Try_Add_Show()
        {
            CoreLog.debug("Pagemodel_Try Try_Add_Show start");
            try
            {
                this.Try_List_Row_Data = null;

                this.Try_Form_Title_Text = Translator.Instance["Add_New_Try"];

                // With no persons the earlier static selection is kept, possibly null; Try_Add
                // then reports Error_Person_Not_Selected when it is null.
                if (Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC.Count > 0)
                {
                    this.Person_List_Selected = Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC[0];
                }
                this.Try_Cigarettes_Used_Per_Day_Entry = "20";
                this.Try_Cigarettes_In_Box_Entry = "24";
                this.Try_Price_Per_Box_Entry = "0";
                this.Try_Price_Per_Box_Currency_Entry = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                this.Try_Years_Smoked_Entry = "5";
                this.Try_Advice_Entry = "";
                this.Try_Started_Entry = DateTime.Now;

                this.Try_Form_Delete_Button_Visible = false;
                this.Try_Add_New_Button_Visible = false;
                this.Try_Form_Is_Add_Visible = true;
                this.Try_Form_Is_Edit_Visible = false;
                this.Try_Form_Visible = true;
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        /// <summary>
        /// Loads an existing row into the form and keeps a reference to it; Try_Edit later writes
        /// back into that same table object. Try_List_Data_In and its Table_Try_To_Edit_Data must
        /// be non-null, or a NullReferenceException ends in the catch.
        /// </summary>
        public void Try_Edit_Show(viewmodelTry_List_Row Try_List_Data_In)
        {
            CoreLog.debug("Pagemodel_Try Try_Edit_Show start");
            try
            {
                this.Try_List_Row_Data = Try_List_Data_In;

                this.Try_Form_Title_Text = Translator.Instance["Try_Edit"];

                // Scans every person; the last one whose Person_ID matches wins, and with no match
                // the previous selection stays.
                foreach (viewmodelPerson_List_Row Person_List_OC_Item in Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC)
                {
                    if (Person_List_OC_Item.Person_ID == this.Try_List_Row_Data.Table_Try_To_Edit_Data.Person_ID)
                    {
                        this.Person_List_Selected = Person_List_OC_Item;
                    }
                }

                this.Try_Cigarettes_Used_Per_Day_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Cigarettes_Used_Per_Day.ToString();
                this.Try_Cigarettes_In_Box_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Cigarettes_In_Box.ToString();
                // ToString uses the current culture, which matches the Double.TryParse and
                // Double.Parse used on this text later.
                this.Try_Price_Per_Box_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Price_Per_Box.ToString();
                this.Try_Price_Per_Box_Currency_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Price_Per_Box_Currency;
                this.Try_Years_Smoked_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Years_Smoked.ToString();
                this.Try_Advice_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Advice;
                // Try_Started_DateTime is stored in UTC by Try_Add, so the picker gets it in local
                // time.
                this.Try_Started_Entry = this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Started_DateTime.ToLocalTime();

                this.Try_Form_Delete_Button_Visible = true;
                this.Try_Add_New_Button_Visible = false;
                this.Try_Form_Is_Add_Visible = false;
                this.Try_Form_Is_Edit_Visible = true;
                this.Try_Form_Visible = true;
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        /// <summary>
        /// Validates the form, computes figures with BackCalculator, inserts a new try_list row
        /// with status Active, records its Try_ID under "Try_ID_Selected", cancels the same
        /// person's other Active rows and closes the form. If any check fails, nothing is stored
        /// and all messages are shown in one dialog.
        /// </summary>
        public void Try_Add()
        {
            try
            {
                CoreLog.debug("Pagemodel_Try Try_Add start");

                // Checks
                // + There has to be something to Try
                string Error_String = "";

                if (this.Person_List_Selected == null)
                {
                    Error_String += "\n" + Translator.Instance["Error_Person_Not_Selected"];
                }
                // Only the exact text "0" counts as zero, which is what the Minus commands and the
                // setters' clamp produce.
                if (string.IsNullOrWhiteSpace(this.Try_Cigarettes_Used_Per_Day_Entry) == true || this.Try_Cigarettes_Used_Per_Day_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Cigarettes_Used_Per_Day_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Cigarettes_In_Box_Entry) == true || this.Try_Cigarettes_In_Box_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Cigarettes_In_Box_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Price_Per_Box_Entry) == true || this.Try_Price_Per_Box_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Price_Per_Box_Currency_Entry) == true)
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Currency_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Years_Smoked_Entry) == true || this.Try_Years_Smoked_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Years_Smoked_Missing"];
                }

                if (Error_String == "")
                {
                    // Parsing happens only here, after the checks. Calculate returns a dictionary
                    // of strings, and each key read below must be present or the indexer throws.
                    Dictionary<string, string> Try_List_Dictionary = BackCalculator.Calculate(this.Try_Cigarettes_Used_Per_Day_Entry_Int, this.Try_Cigarettes_In_Box_Entry_Int, this.Try_Price_Per_Box_Entry_Double, this.Try_Price_Per_Box_Currency_Entry, this.Try_Years_Smoked_Entry_Int);
                    // Insert Database
                    table_try_list Table_Try_List_Temp = new table_try_list();
                    Table_Try_List_Temp.Try_Hash_For_Server = CoreMaster.SyncHash();
                    Table_Try_List_Temp.Person_ID = this.Person_List_Selected.Person_ID;
                    Table_Try_List_Temp.Try_Cigarettes_Used_Per_Day = this.Try_Cigarettes_Used_Per_Day_Entry_Int;
                    Table_Try_List_Temp.Try_Cigarettes_In_Box = this.Try_Cigarettes_In_Box_Entry_Int;
                    Table_Try_List_Temp.Try_Price_Per_Box = this.Try_Price_Per_Box_Entry_Double;
                    // Example: a price of 6 over 24 in a box stores 0.25; the int divisor is
                    // promoted to double, so this is not integer division.
                    Table_Try_List_Temp.Try_Calculate_Price_Per_Cigarette = this.Try_Price_Per_Box_Entry_Double / this.Try_Cigarettes_In_Box_Entry_Int;
                    Table_Try_List_Temp.Try_Price_Per_Box_Currency = this.Try_Price_Per_Box_Currency_Entry;
                    Table_Try_List_Temp.Try_Years_Smoked = this.Try_Years_Smoked_Entry_Int;
                    Table_Try_List_Temp.Try_Advice = this.Try_Advice_Entry;
                    // The picker holds local time; it is stored in UTC, which Try_Edit_Show
                    // reverses with ToLocalTime.
                    Table_Try_List_Temp.Try_Started_DateTime = this.Try_Started_Entry.ToUniversalTime();
                    Table_Try_List_Temp.Try_Calculate_1_Week_Amount = Try_List_Dictionary["Week_1_Amount"];
                    Table_Try_List_Temp.Try_Calculate_1_Week_Lifetime = Try_List_Dictionary["Week_1_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_1_Month_Amount = Try_List_Dictionary["Month_1_Amount"];
                    Table_Try_List_Temp.Try_Calculate_1_Month_Lifetime = Try_List_Dictionary["Month_1_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_1_Year_Amount = Try_List_Dictionary["Year_1_Amount"];
                    Table_Try_List_Temp.Try_Calculate_1_Year_Lifetime = Try_List_Dictionary["Year_1_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_5_Year_Amount = Try_List_Dictionary["Year_5_Amount"];
                    Table_Try_List_Temp.Try_Calculate_5_Year_Lifetime = Try_List_Dictionary["Year_5_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_10_Year_Amount = Try_List_Dictionary["Year_10_Amount"];
                    Table_Try_List_Temp.Try_Calculate_10_Year_Lifetime = Try_List_Dictionary["Year_10_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_20_Year_Amount = Try_List_Dictionary["Year_20_Amount"];
                    Table_Try_List_Temp.Try_Calculate_20_Year_Lifetime = Try_List_Dictionary["Year_20_Lifetime"];
                    Table_Try_List_Temp.Try_Calculate_Since_Start_Smoking_Cigarettes = Try_List_Dictionary["Since_Start_Smoking_Cigarettes"];
                    Table_Try_List_Temp.Try_Calculate_Since_Start_Wasting_Money = Try_List_Dictionary["Since_Start_Wasting_Money"];
                    Table_Try_List_Temp.Try_Calculate_Since_Start_Wasting_Lifetime = Try_List_Dictionary["Since_Start_Wasting_Lifetime"];
                    // The insert time comes from CoreClock in its universal format rather than
                    // from the picker.
                    Table_Try_List_Temp.Try_Insert_DateTime = CoreClock.DateTimeNow(CoreClockFormat.FormatUniversal);
                    Table_Try_List_Temp.Try_Last_Server_Sync_DateTime = DateTime.MinValue;
                    Table_Try_List_Temp.Try_Status = "Active";
                    Table_Try_List_Temp.Try_Status_For_Server = "Active";
                    CoreDB.Insert(Table_Try_List_Temp);

                    // Try_ID is read after Insert, so this relies on the insert filling in the new
                    // row's key.
                    CoreRun.Save<int>("Try_ID_Selected", Table_Try_List_Temp.Try_ID);

                    // Runs after the insert so the new Try_ID can be excluded: every other row of
                    // this person with Try_Status "Active" becomes "Canceled". Example: person 7
                    // has row 3 Active; adding row 9 for person 7 leaves row 9 Active and sets row
                    // 3 to Canceled. Rows of other persons are untouched.
                    CoreDB.Execute("update try_list set Try_Status=? where Try_Status=? and Person_ID=? and Try_ID!=?", "Canceled", "Active", this.Person_List_Selected.Person_ID, Table_Try_List_Temp.Try_ID);
                    DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "try_list" });

                    this.Try_Add_New_Button_Visible = true;
                    this.Try_Form_Is_Add_Visible = true;
                    this.Try_Form_Is_Edit_Visible = false;
                    this.Try_Form_Visible = false;
                }
                else
                {
                    // Every message was prefixed with "\n", so Substring(1) drops only the first
                    // one: "\nA\nB" is shown as "A\nB".
                    CoreAlert.Dialog(Error_String.Substring(1));
                }
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        /// <summary>
        /// Same checks and calculation as Try_Add, but it writes into the row object held in
        /// Try_List_Row_Data and saves it with CoreDB.Update. Try_Edit_Show must have set that row
        /// first; it is used without a null check, so a null ends in the catch.
        /// </summary>
        public void Try_Edit()
        {
            try
            {
                CoreLog.debug("Pagemodel_Try Try_Edit start");

                // Checks
                // + There has to be something to Try
                string Error_String = "";

                if (this.Person_List_Selected == null)
                {
                    Error_String += "\n" + Translator.Instance["Error_Person_Not_Selected"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Cigarettes_Used_Per_Day_Entry) == true || this.Try_Cigarettes_Used_Per_Day_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Cigarettes_Used_Per_Day_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Cigarettes_In_Box_Entry) == true || this.Try_Cigarettes_In_Box_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Cigarettes_In_Box_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Price_Per_Box_Entry) == true || this.Try_Price_Per_Box_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Price_Per_Box_Currency_Entry) == true)
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Currency_Missing"];
                }
                if (string.IsNullOrWhiteSpace(this.Try_Years_Smoked_Entry) == true || this.Try_Years_Smoked_Entry == "0")
                {
                    Error_String += "\n" + Translator.Instance["Error_Try_Years_Smoked_Missing"];
                }

                CoreLog.debug("Pagemodel_Try Child_Add start2");
                if (Error_String == "")
                {
                    // Same calculation as in Try_Add, on the freshly parsed form values.
                    Dictionary<string, string> Try_List_Dictionary = BackCalculator.Calculate(this.Try_Cigarettes_Used_Per_Day_Entry_Int, this.Try_Cigarettes_In_Box_Entry_Int, this.Try_Price_Per_Box_Entry_Double, this.Try_Price_Per_Box_Currency_Entry, this.Try_Years_Smoked_Entry_Int);
                    // Update
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Person_ID = this.Person_List_Selected.Person_ID;
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Cigarettes_Used_Per_Day = this.Try_Cigarettes_Used_Per_Day_Entry_Int;
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Cigarettes_In_Box = this.Try_Cigarettes_In_Box_Entry_Int;
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Price_Per_Box = this.Try_Price_Per_Box_Entry_Double;
                    // Recomputed from the current form values, e.g. 6 over 24 gives 0.25, as in
                    // Try_Add.
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_Price_Per_Cigarette = this.Try_Price_Per_Box_Entry_Double / this.Try_Cigarettes_In_Box_Entry_Int;
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Price_Per_Box_Currency = this.Try_Price_Per_Box_Currency_Entry;

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Years_Smoked = this.Try_Years_Smoked_Entry_Int;
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Advice = this.Try_Advice_Entry;
                    // Stored in UTC, as in Try_Add.
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Started_DateTime = this.Try_Started_Entry.ToUniversalTime();

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Week_Amount = Try_List_Dictionary["Week_1_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Week_Lifetime = Try_List_Dictionary["Week_1_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Month_Amount = Try_List_Dictionary["Month_1_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Month_Lifetime = Try_List_Dictionary["Month_1_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Year_Amount = Try_List_Dictionary["Year_1_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_1_Year_Lifetime = Try_List_Dictionary["Year_1_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_5_Year_Amount = Try_List_Dictionary["Year_5_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_5_Year_Lifetime = Try_List_Dictionary["Year_5_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_10_Year_Amount = Try_List_Dictionary["Year_10_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_10_Year_Lifetime = Try_List_Dictionary["Year_10_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_20_Year_Amount = Try_List_Dictionary["Year_20_Amount"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_20_Year_Lifetime = Try_List_Dictionary["Year_20_Lifetime"];

                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_Since_Start_Smoking_Cigarettes = Try_List_Dictionary["Since_Start_Smoking_Cigarettes"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_Since_Start_Wasting_Money = Try_List_Dictionary["Since_Start_Wasting_Money"];
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Calculate_Since_Start_Wasting_Lifetime = Try_List_Dictionary["Since_Start_Wasting_Lifetime"];

                    // Only the update time is set; Try_Insert_DateTime and Try_Hash_For_Server are
                    // not touched here.
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Last_Update_DateTime = CoreClock.DateTimeNow(CoreClockFormat.FormatUniversal);
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Last_Server_Sync_DateTime = DateTime.MinValue;

                    // The row object has already been changed in place, so if this call throws,
                    // the object and the database hold different values.
                    CoreDB.Update(this.Try_List_Row_Data.Table_Try_To_Edit_Data);

                    // Same rule as in Try_Add, keyed on the edited row's Try_ID, and only when the
                    // edited row is Active. The person may have been changed in the form, so the
                    // other Active attempts that get canceled belong to the newly selected person.
                    // The edited row's own Try_Status is not touched here.
                    if (this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Status == "Active")
                    {
                        CoreDB.Execute("update try_list set Try_Status=? where Try_Status=? and Person_ID=? and Try_ID!=?", "Canceled", "Active", this.Person_List_Selected.Person_ID, this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_ID);
                    }
                    DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "try_list" });

                    this.Try_Add_New_Button_Visible = true;
                    this.Try_Form_Is_Add_Visible = true;
                    this.Try_Form_Is_Edit_Visible = false;
                    this.Try_Form_Visible = false;
                    // Cleared after the flags, so Try_Delete, Try_Cancel and Try_Cancel_Do_Command
                    // have no row to act on until Try_Edit_Show runs again.
                    this.Try_List_Row_Data = null;
                }
                else
                {
                    CoreAlert.Dialog(Error_String.Substring(1));
                }
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        /// <summary>
        /// Marks the edited row Canceled, resets its sync time, saves it and notifies "try_list".
        /// It leaves the form flags and Try_List_Row_Data unchanged, and does nothing when no row
        /// is being edited.
        /// </summary>
        public void Try_Cancel()
        {
            try
            {
                CoreLog.debug("Pagemodel_Try Try_Cancel start");

                if (this.Try_List_Row_Data != null)
                {
                    // Unlike Try_Delete, this changes Try_Status and leaves Try_Status_For_Server
                    // as it was.
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Status = "Canceled";
                    this.Try_List_Row_Data.Table_Try_To_Edit_Data.Try_Last_Server_Sync_DateTime = DateTime.MinValue;
                    CoreDB.Update(this.Try_List_Row_Data.Table_Try_To_Edit_Data);
                    DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "try_list" });
                }
            }
            catch (Exception e)
            {
                CoreExceptionHandler.SentryException(e, true);
            }
        }
    }
}
