/*
 * Holds the form state for adding, editing and deleting one diary entry, and writes it to the
 * table_diary_list table through CoreDB. Diary_Entry_Add_Show or Diary_Entry_Edit_Show must run
 * first: they reset or load the desire slider, smoke toggle and count, date, and the Feeling,
 * Doing and Whom selections, mark the matching option items, and choose which form variant is
 * visible. Tap commands then change the selections, and Diary_Entry_Add, Diary_Entry_Edit or the
 * confirmed Diary_Entry_Delete persist the row, start a classDiary_Stat.IRD update in the
 * background, notify IList_Data_Manager and pop the page. Several backing fields are static, so
 * every instance shares their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GALLAVAN.fenrotia;
using GALLAVAN.ic_db;
using GALLAVAN.ic_class;
using GALLAVAN.ic_viewmodel;
using CoreWSM;
using CoreWSM.helper;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Timers;
using System.ComponentModel;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Windows.Input;
using CoreWSM.viewmodel;
using static CoreWSM.CoreViewmodel;
using CoreWSM.interfaces;
using CoreWSM.debug;

namespace GALLAVAN.ic_pagemodel
{
    /// <summary>
    /// Bindable page model; its property setters go through SetPropertyField, so listeners hear
    /// only about values that actually change.
    /// </summary>
    public class Pagemodel_Diary_Entry : INotifyPropertyChanged
    {
        bool Initialized = false;

        /// <summary>
        /// Diary_Entry_Edit_Show sets this to the row being edited, and Diary_Entry_Edit and
        /// Diary_Entry_Delete write through its Table_Diary_To_Edit_Data. Cancel, confirmed delete
        /// and Diary_Entry_Add_Show set it back to null.
        /// </summary>
        public viewmodelDiary_List_Row Diary_List_Row_Data = null; // Edit Mode

        private int diary_Desire_Slider = 0;
        /// <summary>
        /// Starts at construction time; Diary_Entry_Add_Show replaces it with a CoreClock value and
        /// Diary_Entry_Edit_Show with the stored time.
        /// </summary>
        private DateTime diary_Insert_DateTime_Entry = DateTime.Now;

        /// <summary>
        /// Keys of the selected Feeling and Doing options, in tap order, joined with commas for
        /// storage. Both show methods assign new lists instead of clearing these, so a list already
        /// captured by a pending stats task keeps its contents.
        /// </summary>
        public List<string> Diary_Feeling_Selected = new List<string> ();
        public List<string> Diary_Doing_Selected = new List<string> ();
        /// <summary>
        /// Single Whom key; an empty or whitespace value means nothing is chosen, which Add and
        /// Edit reject.
        /// </summary>
        public string Diary_Whom_Selected = "";
        /// <summary>
        /// Only logs. An exception is passed to CoreExceptionHandler.SentryException instead of
        /// escaping the constructor.
        /// </summary>
        public Pagemodel_Diary_Entry()
        {
            try
            {
                if (Initialized == false)
                {
                    Initialized = true;

                    CoreLog.debug("Pagemodel_Diary_Entry init");
                    
                }
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        /// <summary>
        /// Backed by a static field, so all instances share one title; the show methods switch it
        /// between the add and edit texts.
        /// </summary>
        public string Diary_Entry_Form_Title_Text
        {
            get => diary_Entry_Form_Title_Text;
            set => SetPropertyField(nameof(Diary_Entry_Form_Title_Text), ref diary_Entry_Form_Title_Text, value);
        }

        /// <summary>
        /// Projects the Value of each pair in ConfigProject.Possible_Desire into a new list on
        /// every read, in the order the source yields them.
        /// </summary>
        public List<string> Desire_Possible_List
        {
            get => 
                ConfigProject.Possible_Desire.Select(kvp => kvp.Value).ToList();
        }

        public int Diary_Desire_Slider
        {
            get => diary_Desire_Slider;
            set => SetPropertyField(nameof(Diary_Desire_Slider), ref diary_Desire_Slider, value);
        }

        /// <summary>
        /// The body runs only when the value changes. Switching on while the count is "0" sets it
        /// to "1", so a smoking entry starts at one. Switching off sets it to "0". Because of the
        /// change check, a caller that needs a definite count must also set
        /// Diary_Did_Smoke_How_Much_Entry, as both show methods do.
        /// </summary>
        public bool Diary_Did_Smoke_Toggled
        {
            get => smoking_Diary_Did_Smoke_Toggled;
            set {
                if (smoking_Diary_Did_Smoke_Toggled != value)
                {
                    SetPropertyField(nameof(Diary_Did_Smoke_Toggled), ref smoking_Diary_Did_Smoke_Toggled, value);
                    if (Diary_Did_Smoke_Toggled == true && Diary_Did_Smoke_How_Much_Entry == "0")
                    {
                        Diary_Did_Smoke_How_Much_Entry = "1";
                    }
                    else
                    {
                        Diary_Did_Smoke_How_Much_Entry = "0";
                    }
                }
            }
        }

        /// <summary>
        /// Kept as text because it is bound to an entry field; it can hold blank or non-numeric
        /// input until Add or Edit check it with int.TryParse.
        /// </summary>
        public string Diary_Did_Smoke_How_Much_Entry 
        { 
            get => smoking_Diary_Did_Smoke_How_Much_Entry;
            set => SetPropertyField(nameof(Diary_Did_Smoke_How_Much_Entry), ref smoking_Diary_Did_Smoke_How_Much_Entry, value);
        }

        public int Diary_Did_Smoke_How_Much_Int 
        {
            // int.Parse throws on an empty or non-numeric entry. Diary_Entry_Add and
            // Diary_Entry_Edit check for that first and show a message instead.
            get => int.Parse(Diary_Did_Smoke_How_Much_Entry);
        }

        /// <summary>
        /// Each read returns a new Command. It parses the current text, so a typed "5" becomes "6".
        /// </summary>
        public ICommand Diary_Did_Smoke_How_Much_Plus
        {
            get => new Command(() =>
            {
                {
                    if (!int.TryParse(Diary_Did_Smoke_How_Much_Entry, out _))
                    {
                        Diary_Did_Smoke_How_Much_Entry = "0";
                    }

                    // A blank or non-numeric entry counts as 0, so "" becomes "1".
                    Diary_Did_Smoke_How_Much_Entry = (int.Parse(Diary_Did_Smoke_How_Much_Entry) + 1).ToString();
                }
            });
        }

        /// <summary>
        /// Each read returns a new Command; for example "3" becomes "2".
        /// </summary>
        public ICommand Diary_Did_Smoke_How_Much_Minus
        {
            get => new Command(() =>
            {
                {
                    if (!int.TryParse(Diary_Did_Smoke_How_Much_Entry, out _))
                    {
                        Diary_Did_Smoke_How_Much_Entry = "0";
                    }

                    // The count stops at "0"; a blank or non-numeric entry is first treated as "0".
                    Diary_Did_Smoke_How_Much_Entry = Math.Max(0, int.Parse(Diary_Did_Smoke_How_Much_Entry) - 1).ToString();
                }
            });
        }

        /// <summary>
        /// Bound to the date and time input. Add and Edit store it as Diary_Insert_DateTime and
        /// also pass it to the stats update.
        /// </summary>
        public DateTime Diary_Insert_DateTime_Entry
        {
            get => diary_Insert_DateTime_Entry;
            set => SetPropertyField(nameof(Diary_Insert_DateTime_Entry), ref diary_Insert_DateTime_Entry, value);
        }

        /// <summary>
        /// Computed again on every read as the current time plus ten minutes. Read at 14:00, it
        /// gives 14:10, so the value moves forward while the page stays open.
        /// </summary>
        public DateTime Diary_Insert_DateTime_Max_Entry
        {
            get => DateTime.Now.AddMinutes(10);
        }

        /// <summary>
        /// The option items come from ConfigProject, and the commands and show methods change their
        /// selected state directly on these items.
        /// </summary>
        public List<viewmodelKV_Color> Diary_Possible_Feeling
        {
            get => ConfigProject.Possible_Feeling;
        }

        /// <summary>
        /// Multi-select. Toggles the tapped item and copies its new Is_Selected state into
        /// Diary_Feeling_Selected by adding or removing its key. An argument that is not a
        /// viewmodelKV_Color is ignored. List.Remove drops only the first matching key.
        /// </summary>
        public ICommand Diary_Feeling_Command
        {
            get => new Command((arg) =>
            {
                CoreLog.debugJSON("Pagemodel_Diary_Entry Diary_Feeling_Command", arg);

                if (arg is viewmodelKV_Color)
                {
                    viewmodelKV_Color viewmodelKV_Color = (viewmodelKV_Color)arg;

                    viewmodelKV_Color.Toggle_Selected();

                    if (viewmodelKV_Color.Is_Selected == true)
                    {
                        Diary_Feeling_Selected.Add(viewmodelKV_Color.Key);
                    }
                    else 
                    {
                        Diary_Feeling_Selected.Remove(viewmodelKV_Color.Key);
                    }
                }
            });
        }

        public List<viewmodelKV_Color> Diary_Possible_Doing
        {
            get => ConfigProject.Possible_Doing;
        }

        /// <summary>
        /// Same toggle-and-copy logic as the Feeling command, applied to Diary_Doing_Selected.
        /// </summary>
        public ICommand Diary_Doing_Command
        {
            get => new Command((arg) =>
            {
                CoreLog.debugJSON("Pagemodel_Diary_Entry Diary_Doing_Command", arg);

                if (arg is viewmodelKV_Color)
                {
                    viewmodelKV_Color viewmodelKV_Color = (viewmodelKV_Color)arg;

                    viewmodelKV_Color.Toggle_Selected();

                    if (viewmodelKV_Color.Is_Selected == true)
                    {
                        Diary_Doing_Selected.Add(viewmodelKV_Color.Key);
                    }
                    else
                    {
                        Diary_Doing_Selected.Remove(viewmodelKV_Color.Key);
                    }
                }
            });
        }

        public List<viewmodelKV_Color> Diary_Possible_Whom
        {
            get => ConfigProject.Possible_Whom;
        }

        /// <summary>
        /// Single-select. Before the tapped item is toggled, the item whose key equals the previous
        /// Diary_Whom_Selected is looked up in Diary_Possible_Whom and unselected. Then the tapped
        /// key is recorded, whatever state the toggle leaves. If the tapped item is the one already
        /// chosen, it is first unselected by that lookup and then toggled.
        /// </summary>
        public ICommand Diary_Whom_Command
        {
            get => new Command((arg) =>
            {
                CoreLog.debugJSON("Pagemodel_Diary_Entry Diary_Whom_Command", arg);

                if (arg is viewmodelKV_Color)
                {
                    viewmodelKV_Color viewmodelKV_Color = (viewmodelKV_Color)arg;

                    if (string.IsNullOrWhiteSpace(Diary_Whom_Selected) == false)
                    {
                        viewmodelKV_Color viewmodelKV_Color_Old = Diary_Possible_Whom.Find(x => x.Key == Diary_Whom_Selected);
                        viewmodelKV_Color_Old.Unselect();
                    }

                    viewmodelKV_Color.Toggle_Selected();
                    Diary_Whom_Selected = viewmodelKV_Color.Key;
                }
            });
        }

        /// <summary>
        /// This command and the next three forward to the public methods below; each read creates a
        /// new Command.
        /// </summary>
        public ICommand Diary_Entry_Add_Show_Command
        {
            get => new Command(() =>
            {
                Diary_Entry_Add_Show();
            });
        }

        public ICommand Diary_Entry_Add_Do_Command
        {
            get => new Command(() =>
            {
                Diary_Entry_Add();
            });
        }

        public ICommand Diary_Entry_Edit_Do_Command
        {
            get => new Command(() =>
            {
                Diary_Entry_Edit();
            });
        }

        /// <summary>
        /// Leaves edit mode without saving. Nothing is written to the database; the loaded row is
        /// dropped and the page is popped.
        /// </summary>
        public ICommand Diary_Entry_Edit_Cancel_Command
        {
            get => new Command(() =>
            {
                Diary_List_Row_Data = null;
                CoreNavigation_Instance.Remove_Last();
            });
        }

        public ICommand Diary_Entry_Delete_Do_Command
        {
            get => new Command(() =>
            {
                // The confirmation callback clears the loaded row itself once the user answers.
                Diary_Entry_Delete();
            });
        }

        /// <summary>
        /// Static backing field. Each show method sets this flag and the edit flag to opposite
        /// values.
        /// </summary>
        public bool Diary_Entry_Form_Is_Add_Visible
        {
            get => diary_Entry_Form_Is_Add_Visible;
            set => SetPropertyField(nameof(Diary_Entry_Form_Is_Add_Visible), ref diary_Entry_Form_Is_Add_Visible, value);
        }

        public bool Diary_Entry_Form_Is_Edit_Visible
        {
            get => diary_Entry_Form_Is_Edit_Visible;
            set => SetPropertyField(nameof(Diary_Entry_Form_Is_Edit_Visible), ref diary_Entry_Form_Is_Edit_Visible, value);
        }


        public bool Diary_Entry_List_Box_Visible
        {
            get => diary_Entry_List_Box_Visible;
            set => SetPropertyField(nameof(Diary_Entry_List_Box_Visible), ref diary_Entry_List_Box_Visible, value);
        }

        /// <summary>
        /// Not owned here: returns the collection held by the global page model, so it shows
        /// whatever that model has loaded.
        /// </summary>
        public ObservableCollection<viewmodelDiary_List_Row> Diary_List_OC
        {
            get => Pagemodel_Holder.Pagemodel_Global_Instance.Diary_List_OC;
        }

        /// <summary>
        /// Acts only when a row is loaded; with Diary_List_Row_Data null it does nothing. The
        /// deletion runs inside the Yes command passed to CoreAlert.Question, so nothing changes
        /// until the user confirms. The row is kept and marked instead of being removed.
        /// </summary>
        public void Diary_Entry_Delete()
        {
            CoreLog.debug("pageDiary_Entry Diary_Entry_Delete start");
            try
            {
                string G_Err = "";

                if (Diary_List_Row_Data != null && G_Err == "")
                {
                    if (G_Err == "")
                    {
                        {
                            CoreAlert.Question(Translator.Instance["Are_You_Sure"], Translator.Instance["Diary_Entry_Sure_Text"], Translator.Instance["Yes"], Translator.Instance["No"],
                                new Command(() =>
                                {
                                    // Captured before Diary_List_Row_Data is cleared below. The
                                    // background task may run after the clear, or after the next
                                    // form has set the fields, so it has to use these locals.
                                    var Diary_To_Delete = Diary_List_Row_Data.Table_Diary_To_Edit_Data;
                                    int Try_ID = Pagemodel_Holder.Pagemodel_Diary_Instance.Try_Now.Try_ID;
                                    DateTime Insert_DateTime = Diary_Insert_DateTime_Entry;

                                    Task.Run(async () =>
                                    {
                                        // For each of the three categories, an empty list goes
                                        // where Add passes the selections, and the stored keys go
                                        // where Edit passes the old keys.
                                        classDiary_Stat.IRD(Try_ID, new List<string>(), Diary_To_Delete.Diary_Feelings.Split(",").ToList(), "Feeling", Insert_DateTime);
                                        classDiary_Stat.IRD(Try_ID, new List<string>(), Diary_To_Delete.Diary_What_Are_Y_Doing.Split(",").ToList(), "Doing", Insert_DateTime);
                                        classDiary_Stat.IRD(Try_ID, new List<string>(), new List<string> { Diary_To_Delete.Diary_With_Whom_Are_Y }, "Whom", Insert_DateTime);

                                        // Raised from the background task after the stats calls.
                                        // This is separate from the diary_list notification sent
                                        // on the calling thread.
                                        DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_stat_list" });
                                    });

                                    // Soft delete: CoreDB.Update writes status "Delete" and a
                                    // DateTime.MinValue last-sync time, and the record stays in
                                    // the table.
                                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Status_For_Server = "Delete";
                                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Last_Server_Sync_DateTime = DateTime.MinValue;
                                    CoreDB.Update(Diary_List_Row_Data.Table_Diary_To_Edit_Data);
                                    // Cleared only after the update, because the three lines above
                                    // dereference it.
                                    Diary_List_Row_Data = null;
                                    DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_list" });

                                    CoreNavigation_Instance.Remove_Last();
                                })
                            );
                        }
                    }
                }

                if (G_Err != "")
                {
                    CoreAlert.Dialog(G_Err.Substring(1, G_Err.Length - 1));
                }

            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        /// <summary>
        /// Puts the form into add mode with empty selections. An exception is sent to
        /// SentryException and leaves the form partly reset.
        /// </summary>
        public void Diary_Entry_Add_Show()
        {
            CoreLog.debug("pageDiary_Entry Diary_Entry_Add_Show start");
            try
            {
                Diary_List_Row_Data = null;

                Diary_Entry_Form_Title_Text = Translator.Instance["Add_New_Diary_Entry"];

                Diary_Desire_Slider = 0;

                // The toggle's setter body runs only if it was true, so the count is set to "0"
                // explicitly to cover the case where the toggle was already false.
                Diary_Did_Smoke_Toggled = false;
                Diary_Did_Smoke_How_Much_Entry = "0";

                Diary_Feeling_Selected = new List<string>();
                // The option items keep their selected state between forms, so each one is
                // unselected to remove highlights left by an earlier entry.
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Feeling)
                {
                    viewmodelKV_Color.Unselect();
                }
                Diary_Doing_Selected = new List<string> ();
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Doing)
                {
                    viewmodelKV_Color.Unselect();
                }
                Diary_Whom_Selected = "";
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Whom)
                {
                    viewmodelKV_Color.Unselect();
                }

                Diary_Insert_DateTime_Entry = CoreClock.DateTimeNow(CoreClockFormat.Date_Time_Without_Second);

                // Add is shown and edit hidden; Diary_Entry_Edit_Show sets the opposite pair.
                Diary_Entry_Form_Is_Add_Visible = true;
                Diary_Entry_Form_Is_Edit_Visible = false;
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        /// <summary>
        /// Loads the given row into the form. The row's Table_Diary_To_Edit_Data must be set,
        /// because the stored Feelings, Doing and Whom strings are read from it. An exception here
        /// goes to SentryException and leaves the form partly filled.
        /// </summary>
        public void Diary_Entry_Edit_Show(viewmodelDiary_List_Row Diary_Entry_List_Data_In) 
        {
            CoreLog.debug("pageDiary_Entry Diary_Entry_Edit_Show start");
            try
            {
                Diary_List_Row_Data = Diary_Entry_List_Data_In;

                Diary_Entry_Form_Title_Text = Translator.Instance["Diary_Entry_Edit"];

                Diary_Desire_Slider = Diary_List_Row_Data.Diary_Desire;

                // The toggle is set before the count. Its setter can rewrite the count, so
                // assigning the stored count afterwards makes the stored value win.
                Diary_Did_Smoke_Toggled = CoreValue.ConvertIntToBool(Diary_List_Row_Data.Diary_Did_Smoke);
                Diary_Did_Smoke_How_Much_Entry = Diary_List_Row_Data.Diary_Did_Smoke_How_Much.ToString();

                // The comma-joined string written by Add or Edit is split back into keys, so "a,b"
                // gives ["a","b"]. Each option item is then unselected and selected again only if
                // its key is in that list.
                Diary_Feeling_Selected = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Feelings.Split(",").ToList();
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Feeling)
                {
                    viewmodelKV_Color.Unselect();

                    if (Diary_Feeling_Selected.Contains(viewmodelKV_Color.Key))
                    {
                        viewmodelKV_Color.Select();
                    }
                }

                Diary_Doing_Selected = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_What_Are_Y_Doing.Split(",").ToList();
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Doing)
                {
                    viewmodelKV_Color.Unselect();

                    if (Diary_Doing_Selected.Contains(viewmodelKV_Color.Key))
                    {
                        viewmodelKV_Color.Select();
                    }
                }

                Diary_Whom_Selected = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_With_Whom_Are_Y;
                foreach (viewmodelKV_Color viewmodelKV_Color in Diary_Possible_Whom)
                {
                    viewmodelKV_Color.Unselect();

                    if (Diary_Whom_Selected.Contains(viewmodelKV_Color.Key))
                    {
                        viewmodelKV_Color.Select();
                    }
                }

                // Diary_Entry_Add and Diary_Entry_Edit store the picker value as it is, so it is
                // shown as it is.
                Diary_Insert_DateTime_Entry = Diary_List_Row_Data.Diary_Insert_DateTime;

                Diary_Entry_Form_Is_Add_Visible = false;
                Diary_Entry_Form_Is_Edit_Visible = true;
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        /// <summary>
        /// Validation gathers every problem before showing any, so the user sees all of them at
        /// once. A row is inserted only when G_Err stays empty; otherwise nothing is written and
        /// the page stays open.
        /// </summary>
        public void Diary_Entry_Add()
        {
            try
            {
                CoreLog.debug("pageDiary_Entry Diary_Entry_Add start");
                string G_Err = "";

                if (Diary_Feeling_Selected.Count == 0)
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Feeling_Selected_Is_0"];
                }

                if (Diary_Doing_Selected.Count == 0)
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Doing_Selected_Is_0"];
                }

                if (string.IsNullOrWhiteSpace(Diary_Whom_Selected))
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Whom_Selected_Is_0"];
                }

                if (!int.TryParse(Diary_Did_Smoke_How_Much_Entry, out _))
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Did_Smoke_How_Much_Missing"];
                }

                if (string.IsNullOrWhiteSpace(G_Err))
                {
                    {
                        // A new row gets a fresh CoreMaster.SyncHash, status "Active" and a
                        // DateTime.MinValue last-sync time. Try_ID comes from the diary page
                        // model's Try_Now, which must be non-null or the exception handler takes
                        // over before anything is inserted.
                        CoreDB.Insert(new table_diary_list
                        {
                            Diary_Hash_For_Server = CoreMaster.SyncHash(),

                            Try_ID = Pagemodel_Holder.Pagemodel_Diary_Instance.Try_Now.Try_ID,
                            Diary_Desire = Diary_Desire_Slider,
                            Diary_Did_Smoke = CoreValue.ConvertBoolToInt(Diary_Did_Smoke_Toggled),
                            Diary_Did_Smoke_How_Much = Diary_Did_Smoke_How_Much_Int,
                            Diary_Feelings = string.Join(",", Diary_Feeling_Selected),
                            Diary_What_Are_Y_Doing = string.Join(",", Diary_Doing_Selected),
                            Diary_With_Whom_Are_Y = Diary_Whom_Selected,
                            Diary_Insert_DateTime = Diary_Insert_DateTime_Entry,
                            Diary_Last_Server_Sync_DateTime = DateTime.MinValue,
                            Diary_Status_For_Server = "Active"
                        });

                        // The statistics update is not awaited. The list refresh and navigation
                        // below can finish before it does, so it works on the saved values, not on
                        // the form's fields, which the next form reassigns.
                        int Try_ID = Pagemodel_Holder.Pagemodel_Diary_Instance.Try_Now.Try_ID;
                        // These locals refer to the same list objects as the form fields. They
                        // stay unchanged because the show methods replace those fields with new
                        // lists instead of clearing them.
                        List<string> Feeling_Selected = Diary_Feeling_Selected, Doing_Selected = Diary_Doing_Selected;
                        string Whom_Selected = Diary_Whom_Selected;
                        DateTime Insert_DateTime = Diary_Insert_DateTime_Entry;
                        Task.Run(async () =>
                        {
                            // Each category gets the new keys and an empty list of old keys; Whom
                            // is wrapped in a one-item list.
                            classDiary_Stat.IRD(Try_ID, Feeling_Selected, new List<string>(), "Feeling", Insert_DateTime);
                            classDiary_Stat.IRD(Try_ID, Doing_Selected, new List<string>(), "Doing", Insert_DateTime);
                            classDiary_Stat.IRD(Try_ID, new List<string> { Whom_Selected }, new List<string>(), "Whom", Insert_DateTime);

                            DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_stat_list" });
                        });
                        // The list notification and the page pop do not wait for the stats task.
                        DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_list" });

                        CoreNavigation_Instance.Remove_Last();
                    }
                }
                else
                {
                    // Each message was added with a leading "\n". Substring(1, Length - 1) drops
                    // the first one, so "\nA\nB" is shown as "A\nB".
                    CoreAlert.Dialog(G_Err.Substring(1, G_Err.Length - 1));
                }

            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        /// <summary>
        /// Runs the same checks as Diary_Entry_Add. Diary_Entry_Edit_Show must have set
        /// Diary_List_Row_Data first. The stored row object is changed in place and written back
        /// with CoreDB.Update.
        /// </summary>
        public void Diary_Entry_Edit()
        {
            try
            {
                CoreLog.debug("Pagemodel_Diary_Entry Diary_Entry_Edit start");
                string G_Err = "";

                if (Diary_Feeling_Selected.Count == 0)
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Feeling_Selected_Is_0"];
                }

                if (Diary_Doing_Selected.Count == 0)
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Doing_Selected_Is_0"];
                }

                if (string.IsNullOrWhiteSpace(Diary_Whom_Selected))
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Whom_Selected_Is_0"];
                }

                if (!int.TryParse(Diary_Did_Smoke_How_Much_Entry, out _))
                {
                    G_Err = G_Err + "\n" + Translator.Instance["Error_Diary_Did_Smoke_How_Much_Missing"];
                }
                
                if (string.IsNullOrWhiteSpace(G_Err))
                {
                    // Desire is written to the row object before the stats task and the other
                    // fields after it. Nothing is saved until the CoreDB.Update call below.
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Desire = Diary_Desire_Slider;

                    // The old keys must be read here, before the lines below overwrite
                    // Diary_Feelings, Diary_What_Are_Y_Doing and Diary_With_Whom_Are_Y with the
                    // new selections.
                    List<string> Old_Feelings = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Feelings.Split(",").ToList();
                    List<string> Old_Doing = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_What_Are_Y_Doing.Split(",").ToList();
                    string Old_Whom = Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_With_Whom_Are_Y;

                    // This runs in the background and is not awaited. The update and navigation
                    // below do not depend on it finishing, so it works on the saved values.
                    int Try_ID = Pagemodel_Holder.Pagemodel_Diary_Instance.Try_Now.Try_ID;
                    List<string> Feeling_Selected = Diary_Feeling_Selected, Doing_Selected = Diary_Doing_Selected;
                    string Whom_Selected = Diary_Whom_Selected;
                    DateTime Insert_DateTime = Diary_Insert_DateTime_Entry;
                    Task.Run(async () =>
                    {
                        // Each category gets both lists. For example, stored "a,b" and a new
                        // selection ["b","c"] are passed as ["b","c"] and ["a","b"].
                        classDiary_Stat.IRD(Try_ID, Feeling_Selected, Old_Feelings, "Feeling", Insert_DateTime);
                        classDiary_Stat.IRD(Try_ID, Doing_Selected, Old_Doing, "Doing", Insert_DateTime);
                        classDiary_Stat.IRD(Try_ID, new List<string> { Whom_Selected }, new List<string> { Old_Whom }, "Whom", Insert_DateTime);

                        DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_stat_list" });
                    });

                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Did_Smoke = CoreValue.ConvertBoolToInt(Diary_Did_Smoke_Toggled);
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Did_Smoke_How_Much = Diary_Did_Smoke_How_Much_Int;
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Feelings = string.Join(",", Diary_Feeling_Selected);
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_What_Are_Y_Doing = string.Join(",", Diary_Doing_Selected);
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_With_Whom_Are_Y = Diary_Whom_Selected;
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Insert_DateTime = Diary_Insert_DateTime_Entry;

                    // Edit stamps Diary_Last_Update_DateTime with seconds, which the insert in Add
                    // does not set. The last-sync time is reset to DateTime.MinValue, as in Add
                    // and Delete.
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Last_Update_DateTime = CoreClock.DateTimeNow(CoreClockFormat.Date_Time_With_Second);
                    Diary_List_Row_Data.Table_Diary_To_Edit_Data.Diary_Last_Server_Sync_DateTime = DateTime.MinValue;

                    CoreDB.Update(Diary_List_Row_Data.Table_Diary_To_Edit_Data);
                    DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string> { "diary_list" });

                    CoreNavigation_Instance.Remove_Last();
                }
                else
                {
                    CoreAlert.Dialog(G_Err.Substring(1, G_Err.Length - 1));
                }

            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex);
            }
        }

        public void Dispose()
        {
        }

        #region
        // INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Logs each change that is raised, then calls the subscribers of this instance.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            CoreLog.debug("Pagemodel_Diary_Entry OnPropertyChanged " + e.PropertyName);

            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Assigns and notifies only when EqualityComparer&lt;T&gt;.Default finds the values
        /// different, so setting the same value again raises nothing. This is why both show methods
        /// set the smoke count explicitly after the toggle.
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


        #region Static variables
        /// <summary>
        /// These backing fields are static, so their values outlive any single page model and every
        /// instance sees them. A change is still announced only to the subscribers of the instance
        /// whose setter ran. The title's first text is read from Translator when the type is
        /// initialised.
        /// </summary>
        static string diary_Entry_Form_Title_Text = Translator.Instance["Add_New_Diary_Entry"];

        static bool smoking_Diary_Did_Smoke_Toggled = false;
        /// <summary>
        /// Starts at "1" while the toggle starts false; Diary_Entry_Add_Show sets the toggle to off
        /// and the count to "0".
        /// </summary>
        static string smoking_Diary_Did_Smoke_How_Much_Entry = "1";

        /// <summary>
        /// Both flags start false, so neither form variant is visible until a show method runs.
        /// </summary>
        static bool diary_Entry_Form_Is_Add_Visible = false;
        static bool diary_Entry_Form_Is_Edit_Visible = false;

        static bool diary_Entry_List_Box_Visible = true;
        #endregion
    }
}
