/*
 * Runs the person management screen. It shows the shared person list held by Pagemodel_Holder's
 * global instance and switches between that list and an add/edit form whose fields are bound
 * properties. It also writes person rows to the local database through CoreDB. The constructor
 * subscribes to the global instance's PropertyChanged and Dispose unsubscribes, so the two must be
 * paired. When the shared list changes, the page re-raises Person_List_OC and uses
 * Person_List_OC_Check to decide which layout to show. Add, edit and delete all reset
 * Person_Last_Server_Sync_DateTime to DateTime.MinValue and then call Content_Updated for
 * "person_list".
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

using CoreWSM;
using CoreWSM.debug;
using GALLAVAN.ic_db;
using CoreWSM.interfaces;
using CoreWSM.helper;

using GALLAVAN.ic_layer;
using GALLAVAN.ic_viewmodel;

namespace GALLAVAN.ic_pagemodel
{
	public class Pagemodel_Person : INotifyPropertyChanged
	{
		bool Initialized = false;

		/// <summary>
		/// The row currently opened for editing, or null while adding. Person_Edit and
		/// Person_Delete act on its Table_Person_To_Edit_Data, so Person_Edit_Show must have set it
		/// first.
		/// </summary>
		public viewmodelPerson_List_Row Person_List_Row_Data;

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			CoreLog.debug("Pagemodel_Person OnPropertyChanged " + e.PropertyName);
			var changed = PropertyChanged;
			if (changed != null)
			{
				changed.Invoke(this, e);
			}
		}
		/// <summary>
		/// Assigns and notifies only when the default comparer sees a difference. For example,
		/// setting Person_Form_Visible to true twice raises PropertyChanged once.
		/// </summary>
		protected void SetPropertyField<T>(string propertyName, ref T field, T newValue)
		{
			if (!EqualityComparer<T>.Default.Equals(field, newValue))
			{
				field = newValue;
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Detaches the handler. Without this, the global instance keeps a reference to this object
		/// and keeps calling Global_PropertyChanged.
		/// </summary>
		public void Dispose()
		{
			Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged -= Global_PropertyChanged;
		}

		public Pagemodel_Person()
		{
			try
			{
				if (!Initialized)
				{
					Initialized = true;

					// The subscription is made before the first check so that every later change
					// to the shared list reaches this page.
					Pagemodel_Holder.Pagemodel_Global_Instance.PropertyChanged += Global_PropertyChanged;

					Person_List_OC_Check();
				}
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		/// <summary>
		/// Reacts only to "Person_List_OC". Every other property name from the global instance is
		/// logged and then ignored.
		/// </summary>
		async void Global_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				CoreLog.debug("Pagemodel_Person Global_PropertyChanged " + e.PropertyName);

				if (e.PropertyName == "Person_List_OC")
				{
					// Person_List_OC here only forwards to the global collection, so raising it
					// lets bindings on this page re-read it.
					OnPropertyChanged(new PropertyChangedEventArgs("Person_List_OC"));
					Person_List_OC_Check();
				}
			}
			catch (Exception ex) { CoreExceptionHandler.SentryException(ex); }
		}

		/// <summary>
		/// With zero persons, the add form is opened so the screen is never empty. Otherwise the
		/// list and the add button are shown and the form is hidden, which also closes an open form
		/// whenever the shared list changes.
		/// </summary>
		public void Person_List_OC_Check()
		{
			if (Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC.Count == 0)
			{
				Person_Add_Show();
			}
			else
			{
				Person_Add_New_Button_Visible = true;
				Person_Form_Visible = false;
				Person_List_Box_Visible = true;
			}
		}

		private bool person_Add_New_Button_Visible = false;
		public bool Person_Add_New_Button_Visible
		{
			get { return person_Add_New_Button_Visible; }
			set
			{
				SetPropertyField("Person_Add_New_Button_Visible", ref person_Add_New_Button_Visible, value);
			}
		}

		private bool person_Form_Visible = false;
		public bool Person_Form_Visible
		{
			get { return person_Form_Visible; }
			set
			{
				SetPropertyField("Person_Form_Visible", ref person_Form_Visible, value);
			}
		}

		private string person_Form_Title_Text = Translator.Instance["Add_New_Person"];
		public string Person_Form_Title_Text
		{
			get { return person_Form_Title_Text; }
			set
			{
				SetPropertyField("Person_Form_Title_Text", ref person_Form_Title_Text, value);
			}
		}

		// Person_Name_Entry ////////////////////////////////////////////////////////////////
		private string person_Name_Entry = "";
		public string Person_Name_Entry
		{
			get { return person_Name_Entry; }
			set
			{
				SetPropertyField("Person_Name_Entry", ref person_Name_Entry, value);
			}
		}

		// Person_Sex_Entry ////////////////////////////////////////////////////////////////
		private string person_Sex_Entry = "w";

		/// <summary>
		/// The three color getters are computed from this value, so they are re-raised here. The
		/// outer check means this happens only on a real change.
		/// </summary>
		public string Person_Sex_Entry
		{
			get { return person_Sex_Entry; }
			set
			{
				if (person_Sex_Entry != value)
				{
					SetPropertyField("Person_Sex_Entry", ref person_Sex_Entry, value);

					OnPropertyChanged(new PropertyChangedEventArgs("Person_Sex_Man_Color"));
					OnPropertyChanged(new PropertyChangedEventArgs("Person_Sex_Woman_Color"));
					OnPropertyChanged(new PropertyChangedEventArgs("Person_Sex_Diverse_Color"));
				}
			}
		}

		// Person_Sex_Man
		public Color Person_Sex_Man_Color
		{
			// The selected sex gets the dark color and the others get gray. For example, with "w"
			// the Woman color is dark while Man and Diverse are gray.
			get { if (Person_Sex_Entry == "m") { return (Color.FromHex("364756")); } else { return (Color.Gray); } }
		}
		/// <summary>
		/// Each read returns a new Command. The picture is swapped for the new sex's default only
		/// while Person_Picture_Local_Is_Default is true, so a picture the user chose is kept.
		/// </summary>
		public ICommand Person_Sex_Man
		{
			get
			{
				return new Command(() =>
				{
					if (Person_Sex_Entry != "m")
					{
						Person_Sex_Entry = "m";
						if (Person_Picture_Local_Is_Default)
						{
							Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex_Entry);
						}
					}
				});
			}
		}

		// Person_Sex_Woman
		public Color Person_Sex_Woman_Color
		{
			get { if (Person_Sex_Entry == "w") { return (Color.FromHex("364756")); } else { return (Color.Gray); } }
		}
		public ICommand Person_Sex_Woman
		{
			get
			{
				return new Command(() =>
				{
					if (Person_Sex_Entry != "w")
					{
						Person_Sex_Entry = "w";
						if (Person_Picture_Local_Is_Default)
						{
							Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex_Entry);
						}
					}
				});
			}
		}

		// Person_Sex_Diverse
		public Color Person_Sex_Diverse_Color
		{
			get { if (Person_Sex_Entry == "d") { return (Color.FromHex("364756")); } else { return (Color.Gray); } }
		}
		public ICommand Person_Sex_Diverse
		{
			get
			{
				return new Command(() =>
				{
					if (Person_Sex_Entry != "d")
					{
						Person_Sex_Entry = "d";
						if (Person_Picture_Local_Is_Default)
						{
							Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex_Entry);
						}
					}
				});
			}
		}

		// Person_Birthday_Entry_Max ////////////////////////////////////////////////////////////////
		public DateTime Person_Birthday_Entry_Max
		{
			// Upper bound for the birthday picker; the current local time is read again on every
			// get.
			get { return CoreClock.DateTimeNow(CoreClockFormat.Local); }
		}

		// Person_Birthday_Entry ////////////////////////////////////////////////////////////////
		private DateTime person_Birthday_Entry = CoreClock.DateTimeNow(CoreClockFormat.Local);
		public DateTime Person_Birthday_Entry
		{
			get { return person_Birthday_Entry; }
			set
			{
				SetPropertyField("Person_Birthday_Entry", ref person_Birthday_Entry, value);
			}
		}

		// Person_Picture ////////////////////////////////////////////////////////////////
		private ImageSource person_Picture_Local_ImageSource
			= ImageSource.FromResource("CoreWSM.images.Default_User_Pic.jpg", typeof(CoreWSM.helper.ImageResourceExtension).GetTypeInfo().Assembly);
		public ImageSource Person_Picture_Local_ImageSource
		{
			get { return person_Picture_Local_ImageSource; }
			set
			{
				// Unlike the other setters, this raises the change on every assignment, even when
				// the same instance is assigned again.
				person_Picture_Local_ImageSource = value;
				OnPropertyChanged(new PropertyChangedEventArgs("Person_Picture_Local_ImageSource"));
			}
		}
		/// <summary>
		/// Created anew by Person_Add_Show with an empty name and by Person_Edit_Show with the
		/// stored name. Person_Add and Person_Edit call Save_Image_And_Return_Name on it, so one of
		/// the show methods must run before saving.
		/// </summary>
		public CorePictureHelper Person_Picture_Local_CorePictureHelper;

		public bool Person_Picture_Local_Is_Default { get; set; }

		public ICommand Person_Picture_Local_Click_Command
		{
			// Opens layerImage_Change for the Person area. Nothing here reads back what that layer
			// selects.
			get { return new Command(async () => { try { CoreViewmodel.CoreLayerNavigation_Instance.Open(new layerImage_Change(GALLAVAN.ic_layer.Picture_For_Area_Types.Person)); } catch (Exception e) { CoreExceptionHandler.SentryException(e); } }); }
		}

		// Commands ////////////////////////////////////////////////////////////////
		public ICommand Person_Add_Show_Command
		{
			get { return new Command(() => { Person_Add_Show(); }); }
		}
		public ICommand Person_Add_Do_Command
		{
			get { return new Command(() => { Person_Add(); }); }
		}
		public ICommand Person_Edit_Do_Command
		{
			get { return new Command(() => { Person_Edit(); }); }
		}
		public ICommand Person_Edit_Cancel_Command
		{
			// Drops the selected row and returns to the list layout. The form fields keep their
			// values until the next show call resets them.
			get { return new Command(() => { Person_List_Row_Data = null; Person_Add_New_Button_Visible = true; Person_Form_Visible = false; Person_List_Box_Visible = true; }); }
		}
		public ICommand Person_Delete_Do_Command
		{
			get { return new Command(() => { Person_Delete(); }); }
		}
		
		// Person_Form_Is_Add_Visible ////////////////////////////////////////////////////////////////
		private bool person_Form_Is_Add_Visible = false;
		public bool Person_Form_Is_Add_Visible
		{
			get { return person_Form_Is_Add_Visible; }
			set
			{
				SetPropertyField("Person_Form_Is_Add_Visible", ref person_Form_Is_Add_Visible, value);
			}
		}

		// Person_Form_Is_Edit_Visible ////////////////////////////////////////////////////////////////
		private bool person_Form_Is_Edit_Visible = false;
		public bool Person_Form_Is_Edit_Visible
		{
			get { return person_Form_Is_Edit_Visible; }
			set
			{
				SetPropertyField("Person_Form_Is_Edit_Visible", ref person_Form_Is_Edit_Visible, value);
			}
		}

		// Person_List_Box_Visible ////////////////////////////////////////////////////////////////
		private bool person_List_Box_Visible = true;
		public bool Person_List_Box_Visible
		{
			get { return person_List_Box_Visible; }
			set
			{
				SetPropertyField("Person_List_Box_Visible", ref person_List_Box_Visible, value);
			}
		}

		// Person_List_Data ////////////////////////////////////////////////////////////////
		public ObservableCollection<viewmodelPerson_List_Row> Person_List_OC
		{
			get { return Pagemodel_Holder.Pagemodel_Global_Instance.Person_List_OC; }
		}

		// Person_Delete ////////////////////////////////////////////////////////////////
		public void Person_Delete()
		{
			CoreLog.debug("Pagemodel_Person Person_Delete start");
			try
			{
				string temp_Error_Checker = "";

				// Deletion is refused while any try_list row for this Person_ID still has the
				// status "Active". The query runs only when a row is selected.
				if (Person_List_Row_Data != null && CoreDB.Query<table_try_list>("select * from try_list where Person_ID=? and Try_Status_For_Server=?", Person_List_Row_Data.Person_ID, "Active").Count > 0)
				{
					temp_Error_Checker += "\n" + Translator.Instance["Error_Person_Try_Exist"] + ". ";
				}

				// With no row selected and no error, neither branch runs and nothing happens.
				if (Person_List_Row_Data != null && temp_Error_Checker == "")
				{
					CoreAlert.Question(Translator.Instance["Are_You_Sure"], Translator.Instance["Person_Sure_Text"], Translator.Instance["Yes"], Translator.Instance["No"],
						new Command(() =>
						{
							// The record is not removed. Its status becomes "Delete" and its sync
							// time is reset to DateTime.MinValue, the same reset that add and edit
							// use.
							Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Status_For_Server = "Delete";
							Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Last_Server_Sync_DateTime = DateTime.MinValue;
							CoreDB.Update(Person_List_Row_Data.Table_Person_To_Edit_Data);
							Person_List_Row_Data = null;

							DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string>() { "person_list" }, true);

							Person_Add_New_Button_Visible = true;
							Person_Form_Visible = false;
						})
					);
				}
				else if (temp_Error_Checker != "")
				{
					// Drops the leading "\n" that each error line starts with; for example "\nX. "
					// becomes "X. ".
					CoreAlert.Dialog(temp_Error_Checker.Substring(1, (temp_Error_Checker.Length - 1)));
				}
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		// Person_Add_Show ////////////////////////////////////////////////////////////////
		public void Person_Add_Show()
		{
			CoreLog.debug("Pagemodel_Person Person_Add_Show start");
			try
			{
				// Clearing the selected row puts the form in add mode before the fields are reset
				// to their defaults.
				Person_List_Row_Data = null;

					Person_Form_Title_Text = Translator.Instance["Add_New_Person"];
					Person_Name_Entry = "";
					// Defaults to "m", although the field starts as "w". Assigning through the
					// property also refreshes the three colors.
					Person_Sex_Entry = "m";
					Person_Birthday_Entry = DateTime.Now;
                    Person_Picture_Local_CorePictureHelper = new CorePictureHelper("");
					// Set after the sex so that the default picture matches "m". Is_Default is
					// then true, so the sex commands will keep swapping it.
					Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex_Entry);
					Person_Picture_Local_Is_Default = true;

				Person_Form_Is_Add_Visible = true;
				Person_Form_Is_Edit_Visible = false;

				Person_Add_New_Button_Visible = false;
				Person_Form_Visible = true;
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		// Person_Edit_Show ////////////////////////////////////////////////////////////////
		public void Person_Edit_Show(viewmodelPerson_List_Row Person_List_Data_In)
		{
			CoreLog.debug("Pagemodel_Person Person_Edit_Show start");
			try
			{
				// Copies the row's stored values into the form fields, which the user then edits.
				Person_List_Row_Data = Person_List_Data_In;

					Person_Form_Title_Text = Translator.Instance["Person_Edit"];
					Person_Name_Entry = Person_List_Row_Data.Person_Name;
					Person_Sex_Entry = Person_List_Row_Data.Person_Sex;
					Person_Birthday_Entry = Person_List_Row_Data.Person_Birth_Date;
					Person_Picture_Local_CorePictureHelper = new CorePictureHelper(Person_List_Row_Data.Person_Picture_Local);
					// A stored picture name loads that file; an empty or whitespace name falls
					// back to the sex-based default.
					if (!String.IsNullOrWhiteSpace(Person_List_Row_Data.Person_Picture_Local))
					{
						Person_Picture_Local_ImageSource = CorePictureHelper.ToImageSource(Person_List_Row_Data.Person_Picture_Local);
					}
					else
					{
						Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex_Entry);
						Person_Picture_Local_Is_Default = true;
					}
					// Overwrites the flag set just above, so the row's Person_Picture_Is_Default
					// value always wins.
					Person_Picture_Local_Is_Default = Person_List_Row_Data.Person_Picture_Is_Default;

				Person_Form_Is_Add_Visible = false;
				Person_Form_Is_Edit_Visible = true;

				Person_Add_New_Button_Visible = false;
				Person_Form_Visible = true;
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		// Person_Add ////////////////////////////////////////////////////////////////
		public void Person_Add()
		{
			try
			{
				CoreLog.debug("Pagemodel_Person Person_Add start");
				string temp_Error_Checker = "";

				// The only validation is an exactly empty name; a name made only of spaces passes.
				if (Person_Name_Entry == "")
				{
					temp_Error_Checker += "\n" + Translator.Instance["Error_Person_Name_Missing"];
				}

				if (temp_Error_Checker == "")
				{
					// Add new row in DB
					table_person_list tempTableObject = new table_person_list
					{
						Person_Hash_For_Server = CoreMaster.SyncHash(),
						Person_Name = CoreDB.Escape(Person_Name_Entry),
						Person_Sex = Person_Sex_Entry,
						Person_Birth_Date = Person_Birthday_Entry.Date,
						Person_Insert_DateTime = CoreClock.DateTimeNow(CoreClockFormat.Utc),
						Person_Last_Server_Sync_DateTime = DateTime.MinValue,
						Person_Status_For_Server = "Active"
					};
					// The insert comes before the image save because the save uses
					// tempTableObject.Person_ID. The row is then updated with the returned picture
					// name.
					CoreDB.Insert(tempTableObject);

					// Save Image and Update Table
					tempTableObject.Person_Picture_Local = Person_Picture_Local_CorePictureHelper.Save_Image_And_Return_Name("person", tempTableObject.Person_ID, "picture_list", tempTableObject.Person_ID.ToString());
					CoreDB.Update(tempTableObject);

					// Signals that "person_list" changed. After this the form is closed and the
					// list layout is shown.
					DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string>() { "person_list" }, true);

					Person_Add_New_Button_Visible = true;
					Person_Form_Visible = false;
				}
				else
				{
					// Substring(1) strips the leading newline of the first error line.
					CoreAlert.Dialog(temp_Error_Checker.Substring(1));
				}
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}

		// Person_Edit ////////////////////////////////////////////////////////////////
		public void Person_Edit()
		{
			try
			{
				CoreLog.debug("Pagemodel_Person Person_Edit start");
				string temp_Error_Checker = "";

				if (Person_Name_Entry == "")
				{
					temp_Error_Checker += "\n" + Translator.Instance["Error_Person_Name_Missing"];
				}

				if (temp_Error_Checker == "")
				{
					// Edits the row's table object in place and then saves it with CoreDB.Update,
					// so no new row is inserted.
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Name = CoreDB.Escape(Person_Name_Entry);
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Sex = Person_Sex_Entry;
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Birth_Date = Person_Birthday_Entry.Date;
					// The image is saved on every edit, whether or not the picture changed.
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Picture_Local = Person_Picture_Local_CorePictureHelper.Save_Image_And_Return_Name("person", Person_List_Row_Data.Table_Person_To_Edit_Data.Person_ID, "picture_list", Person_List_Row_Data.Table_Person_To_Edit_Data.Person_ID.ToString());

					// Records the edit time in UTC and resets the sync time to DateTime.MinValue,
					// as add and delete also do.
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Last_Update_DateTime = CoreClock.DateTimeNow(CoreClockFormat.Utc);
					Person_List_Row_Data.Table_Person_To_Edit_Data.Person_Last_Server_Sync_DateTime = DateTime.MinValue;

					CoreDB.Update(Person_List_Row_Data.Table_Person_To_Edit_Data);
					DependencyService.Get<IList_Data_Manager>().Content_Updated(new List<string>() { "person_list" }, true);

					Person_Add_New_Button_Visible = true;
					Person_Form_Visible = false;
				}
				else
				{
					CoreAlert.Dialog(temp_Error_Checker.Substring(1));
				}
			}
			catch (Exception e) { CoreExceptionHandler.SentryException(e); }
		}
	}
}
