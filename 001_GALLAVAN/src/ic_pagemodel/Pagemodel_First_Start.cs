/*
 * Backs the first-run form, which collects a person's name, sex and birthday and one smoking
 * attempt's daily count, pack size, pack price, currency, years smoked and advice text. Numeric
 * fields are held as strings so entry text binds directly. Each has a setter that turns parsed
 * negatives into "0", plus and minus commands that step it, and an _Int or _Double getter that
 * parses it. Try_Start_Command validates all fields, then inserts a person row and an attempt row
 * that uses the new Person_ID and BackCalculator's results. It then stores the new Try_ID as the
 * selection, reports the changed tables and marks first setup finished.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using CoreWSM.debug;
using CoreWSM.helper;
using Xamarin.Forms;
using CoreWSM;
using System.ComponentModel;
using GALLAVAN.ic_db;
using GALLAVAN.fenrotia;
using GALLAVAN.ic_class;

namespace GALLAVAN.ic_pagemodel
{
  public class Pagemodel_First_Start : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Logs each notification before raising it. Every setter in this class reaches this method,
    /// either directly or through SetPropertyField.
    /// </summary>
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      CoreLog.debug("Pagemodel_First_Start OnPropertyChanged " + e.PropertyName);
      PropertyChanged?.Invoke(this, e);
    }
    /// <summary>
    /// Assigns and notifies only when the default equality comparer sees a different value, so
    /// writing the same value twice raises nothing.
    /// </summary>
    protected void SetPropertyField<T>(string propertyName, ref T field, T newValue)
    {
      if (!EqualityComparer<T>.Default.Equals(field, newValue))
      {
        field = newValue;
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
      }
    }
    public void Dispose()
    {
    }


    //Try
    private DateTime try_Started_Entry = DateTime.Now;
    /// <summary>
    /// Starts as the construction time. At save it goes through ToUniversalTime, so it is treated
    /// as local time.
    /// </summary>
    public DateTime Try_Started_Entry
    {
      get { return try_Started_Entry; }
      set { SetPropertyField(nameof(Try_Started_Entry), ref try_Started_Entry, value); }
    }
    /// <summary>
    /// Computed on every read, so the ceiling moves forward: read at 14:00 it gives 14:10, and read
    /// at 14:05 it gives 14:15.
    /// </summary>
    public DateTime Try_Started_Max_Entry
    {
      get { return DateTime.Now.AddMinutes(10); }
    }

    //Person
    private string person_Name_Entry = "";
    public string Person_Name_Entry
    {
      get { return person_Name_Entry; }
      set { SetPropertyField(nameof(Person_Name_Entry), ref person_Name_Entry, value); }
    }
    private string person_Sex_Entry = "m";
    /// <summary>
    /// Holds "m", "w" or "d", each set by the matching command. Besides its own notification it
    /// raises all three colour properties, because each colour is derived from this value and a
    /// bound view would otherwise keep the old highlight.
    /// </summary>
    public string Person_Sex_Entry
    {
      get { return person_Sex_Entry; }
      set 
      {
        if (person_Sex_Entry != value) 
        {
          SetPropertyField(nameof(Person_Sex_Entry), ref person_Sex_Entry, value);
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Person_Sex_Man_Color)));
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Person_Sex_Woman_Color)));
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Person_Sex_Diverse_Color)));
        }
      }
    }
    /// <summary>
    /// The chosen option gets the fixed hex colour and the other two are grey; with the default
    /// "m", only this one is highlighted.
    /// </summary>
    public Color Person_Sex_Man_Color 
    {
        get 
        { 
            if(Person_Sex_Entry == "m")
                return Color.FromHex("364756"); 
            else 
                return Color.Gray; 
        }
    }
    /// <summary>
    /// Every read builds a new Command, and the guard makes a repeated tap on the current choice do
    /// nothing.
    /// </summary>
    public ICommand Person_Sex_Man
    {
      get
      {
        return new Command(() =>
        {
            if(Person_Sex_Entry != "m")
                Person_Sex_Entry = "m";
        }
        );
      }
    }
    public Color Person_Sex_Woman_Color 
    {
        get 
        { 
            if(Person_Sex_Entry == "w") 
              return Color.FromHex("364756");
            else 
                return Color.Gray;
        }
    }
    public ICommand Person_Sex_Woman
    {
      get
      {
        return new Command(() =>
        {
            if(Person_Sex_Entry != "w")
                Person_Sex_Entry = "w";
        }
        );
      }
    }
    public Color Person_Sex_Diverse_Color 
    {
        get 
        { 
            if(Person_Sex_Entry == "d") 
              return Color.FromHex("364756");
            else 
                return Color.Gray;
        }
    }
    public ICommand Person_Sex_Diverse
    {
      get
      {
        return new Command(() =>
        {
            if(Person_Sex_Entry != "d")
                Person_Sex_Entry = "d";
        }
        );
      }
    }
    /// <summary>
    /// Recomputed on every read with the same call that seeds the birthday field, so the default
    /// birthday equals this maximum as it was when the page model was built.
    /// </summary>
    public DateTime Person_Birthday_Entry_Max
    {
        get
        {
            return CoreClock.DateTimeNow(CoreClockFormat.UtcStartDateDayformat);
        }
    }
    private DateTime person_Birthday_Entry = CoreClock.DateTimeNow(CoreClockFormat.UtcStartDateDayformat);
    public DateTime Person_Birthday_Entry
    {
      get { return person_Birthday_Entry; }
      set { SetPropertyField(nameof(Person_Birthday_Entry), ref person_Birthday_Entry, value); }
    }

    //Try
    //Smoking
    private string try_Cigarettes_Used_Per_Day_Entry = "20";
    /// <summary>
    /// Empty or non-numeric text is stored unchanged so the user can type freely; only text that
    /// parses to a negative number is replaced. For example, "-3" is stored as "0" and "abc" stays
    /// "abc". The inequality check compares the raw incoming text, so "-3" over an existing "0"
    /// still raises a notification while the text stays "0".
    /// </summary>
    public string Try_Cigarettes_Used_Per_Day_Entry
    {
      get { return try_Cigarettes_Used_Per_Day_Entry; }
      set 
      {
        if (try_Cigarettes_Used_Per_Day_Entry != value)
        {
          if (int.TryParse(value, out int valueInt))
          {
              if(valueInt < 0)
                  value = "0";
          }

          try_Cigarettes_Used_Per_Day_Entry = value;
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Try_Cigarettes_Used_Per_Day_Entry)));
        }
      }
    }
    public int Try_Cigarettes_Used_Per_Day_Entry_Int
    {
      // Throws on empty or non-numeric text; the save command checks for both first.
      get { return int.Parse(try_Cigarettes_Used_Per_Day_Entry); }
    }
    public ICommand Try_Cigarettes_Used_Per_Day_Plus
    {
        get 
        {
            return new Command(() =>
            {
                // Empty or non-numeric input is treated as 0 before stepping; the backing field is
                // written directly so no notification fires for the intermediate value.
                if(!int.TryParse(try_Cigarettes_Used_Per_Day_Entry, out _))
                    try_Cigarettes_Used_Per_Day_Entry = "0";

                // After the reset the field reads as 0, so "abc" becomes "1". The stepped value
                // goes through the setter and so raises the notification.
                Try_Cigarettes_Used_Per_Day_Entry = (int.Parse(try_Cigarettes_Used_Per_Day_Entry) + 1).ToString();
            }
            );
        }
    }
    public ICommand Try_Cigarettes_Used_Per_Day_Minus
    {
        get 
        {
            return new Command(() =>
            {
                if(!int.TryParse(try_Cigarettes_Used_Per_Day_Entry, out _))
                    try_Cigarettes_Used_Per_Day_Entry = "0";

                // Minus at "0" produces "-1", which the setter turns back into "0", so the count
                // never steps below zero.
                Try_Cigarettes_Used_Per_Day_Entry = (int.Parse(try_Cigarettes_Used_Per_Day_Entry) - 1).ToString();
            }
            );
        }
    }

    //Pack
    private string try_Cigarettes_In_Box_Entry = "24";
    /// <summary>
    /// Follows the same rules as the daily count: parsed negatives become "0", and other text is
    /// kept as typed.
    /// </summary>
    public string Try_Cigarettes_In_Box_Entry
    {
      get { return try_Cigarettes_In_Box_Entry; }
      set 
      {
        if (try_Cigarettes_In_Box_Entry != value)
        {
          if (int.TryParse(value, out int valueInt))
          {
              if(valueInt < 0)
                  value = "0";
          }

          try_Cigarettes_In_Box_Entry = value;
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Try_Cigarettes_In_Box_Entry)));
        }
      }
    }
    /// <summary>
    /// Parses through the property and throws on blank or non-numeric text, which the save command
    /// rejects before reading it.
    /// </summary>
    public int Try_Cigarettes_In_Box_Entry_Int
    {
      get { return int.Parse(Try_Cigarettes_In_Box_Entry); }
    }
    public ICommand Try_Cigarettes_In_Box_Plus
    {
        get 
        {
            return new Command(() =>
            {
                // Unlike the daily-count commands, the reset writes through the property.
                // Replacing unparsable text with "0" therefore raises its own notification before
                // the stepped value raises another.
                if(!int.TryParse(Try_Cigarettes_In_Box_Entry, out _))
                    Try_Cigarettes_In_Box_Entry = "0";

                Try_Cigarettes_In_Box_Entry = (int.Parse(Try_Cigarettes_In_Box_Entry) + 1).ToString();
            }
            );
        }
    }
    public ICommand Try_Cigarettes_In_Box_Minus
    {
        get 
        {
            return new Command(() =>
            {
                if(!int.TryParse(Try_Cigarettes_In_Box_Entry, out _))
                    Try_Cigarettes_In_Box_Entry = "0";

                Try_Cigarettes_In_Box_Entry = (int.Parse(Try_Cigarettes_In_Box_Entry) - 1).ToString();
            }
            );
        }
    }
    private string try_Price_Per_Box_Entry = "0";
    /// <summary>
    /// Parsed with double.TryParse under the current culture, so whether "4.5" or "4,5" counts as a
    /// number depends on the device settings. Only parsed negatives are replaced with "0".
    /// </summary>
    public string Try_Price_Per_Box_Entry
    {
      get { return try_Price_Per_Box_Entry; }
      set 
      {
        if (try_Price_Per_Box_Entry != value)
        {
          if (Double.TryParse(value, out double valueDouble))
          {
              if(valueDouble < 0)
                  value = "0";
          }
            
          try_Price_Per_Box_Entry = value;
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Try_Price_Per_Box_Entry)));
        }
      }
    }
    /// <summary>
    /// Uses the same current-culture parse as the setter's check, so text accepted there parses to
    /// the same value here.
    /// </summary>
    public double Try_Price_Per_Box_Entry_Double
    {
      get { return double.Parse(Try_Price_Per_Box_Entry); }
    }
    public ICommand Try_Price_Per_Box_Plus
    {
        get 
        {
            return new Command(() =>
            {
                if(!double.TryParse(Try_Price_Per_Box_Entry, out _))
                    Try_Price_Per_Box_Entry = "0";

                // Steps by 0.1 and formats back with ToString under the current culture. From "0",
                // one tap gives 0.1, while Minus from "0" gives -0.1, which the setter turns into
                // "0".
                Try_Price_Per_Box_Entry = (double.Parse(Try_Price_Per_Box_Entry) + 0.1).ToString();
            }
            );
        }
    }
    public ICommand Try_Price_Per_Box_Minus
    {
        get 
        {
            return new Command(() =>
            {
                if(!double.TryParse(Try_Price_Per_Box_Entry, out _))
                    Try_Price_Per_Box_Entry = "0";

                Try_Price_Per_Box_Entry = (double.Parse(Try_Price_Per_Box_Entry) - 0.1).ToString();
            }
            );
        }
    }
    /// <summary>
    /// Defaults to the current culture's currency symbol; the save command only checks that it is
    /// not blank.
    /// </summary>
    private string try_Price_Per_Box_Currency_Entry = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
    public string Try_Price_Per_Box_Currency_Entry
    {
      get { return try_Price_Per_Box_Currency_Entry; }
      set { SetPropertyField(nameof(Try_Price_Per_Box_Currency_Entry), ref try_Price_Per_Box_Currency_Entry, value); }
    }

    //Years Smoked Entry
    private string try_Years_Smoked_Entry = "5";
    /// <summary>
    /// Same clamping and free typing as the daily count, starting at "5".
    /// </summary>
    public string Try_Years_Smoked_Entry
    {
      get { return try_Years_Smoked_Entry; }
      set 
      {
        if (try_Years_Smoked_Entry != value)
        {
          if (int.TryParse(value, out int valueInt))
          {
              if(valueInt < 0)
                  value = "0";
          }

          try_Years_Smoked_Entry = value;
          OnPropertyChanged(new PropertyChangedEventArgs(nameof(Try_Years_Smoked_Entry)));
        }
      }
    }
    public int Try_Years_Smoked_Entry_Int
    {
      get { return int.Parse(Try_Years_Smoked_Entry); }
    }
    public ICommand Try_Years_Smoked_Plus
    {
        get 
        {
            return new Command(() =>
            {
                if(!int.TryParse(Try_Years_Smoked_Entry, out _))
                    Try_Years_Smoked_Entry = "0";

                Try_Years_Smoked_Entry = (int.Parse(Try_Years_Smoked_Entry) + 1).ToString();
            }
            );
        }
    }
    public ICommand Try_Years_Smoked_Minus
    {
        get 
        {
            return new Command(() =>
            {
                if(!int.TryParse(Try_Years_Smoked_Entry, out _))
                    Try_Years_Smoked_Entry = "0";

                Try_Years_Smoked_Entry = (int.Parse(Try_Years_Smoked_Entry) - 1).ToString();
            }
            );
        }
    }

    //Advice
    private string try_Advice_Entry = "";
    /// <summary>
    /// Free text copied unchanged into the attempt row; no check applies to it.
    /// </summary>
    public string Try_Advice_Entry
    {
      get { return try_Advice_Entry; }
      set { SetPropertyField(nameof(Try_Advice_Entry), ref try_Advice_Entry, value); }
    }


    //Save
    public ICommand Try_Start_Command
    {
        get
        {
            // Collects every validation failure before deciding, so the user sees all problems in
            // one dialog. Each message is prefixed with a newline; when none is added the string
            // stays "" and the rows are written.
            return new Command(
                () =>
                {
                    CoreLog.debug("Pagemodel_First_Start Try_Start_Command start");
                    string errorMessages = "";

                    // Whitespace-only names count as missing, the same as empty ones.
                    if(string.IsNullOrWhiteSpace(Person_Name_Entry))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Person_Name_Missing"];
                    }
                    // A value counts as missing when it is blank, exactly "0" or not a number; text
                    // such as "00" passes this check.
                    if(string.IsNullOrWhiteSpace(Try_Cigarettes_Used_Per_Day_Entry) || Try_Cigarettes_Used_Per_Day_Entry == "0" || !int.TryParse(Try_Cigarettes_Used_Per_Day_Entry, out _))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Try_Cigarettes_Used_Per_Day_Missing"];
                    }
                    if(string.IsNullOrWhiteSpace(Try_Cigarettes_In_Box_Entry) || Try_Cigarettes_In_Box_Entry == "0" || !int.TryParse(Try_Cigarettes_In_Box_Entry, out _))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Try_Cigarettes_In_Box_Missing"];
                    }
                    // The price is parsed as a double, so decimal text such as "5.50" passes here,
                    // where the integer fields would reject it.
                    if(string.IsNullOrWhiteSpace(Try_Price_Per_Box_Entry) || Try_Price_Per_Box_Entry == "0" || !double.TryParse(Try_Price_Per_Box_Entry, out _))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Missing"];
                    }
                    if(string.IsNullOrWhiteSpace(Try_Price_Per_Box_Currency_Entry))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Try_Price_Per_Box_Currency_Missing"];
                    }
                    if(string.IsNullOrWhiteSpace(Try_Years_Smoked_Entry)|| Try_Years_Smoked_Entry == "0" || !int.TryParse(Try_Years_Smoked_Entry, out _))
                    {
                        errorMessages += "\n" + Translator.Instance["Error_Try_Years_Smoked_Missing"];
                    }

                    if(errorMessages == "")
                    {

                        //Person 
                        table_person_list person = new table_person_list
                        {
                            Person_Hash_For_Server = CoreMaster.SyncHash(),
                            Person_Name = Person_Name_Entry,
                            Person_Sex = Person_Sex_Entry,
                            Person_Birth_Date = Person_Birthday_Entry,
                            Person_Insert_DateTime = CoreClock.DateTimeNow(),
                            Person_Status_For_Server = "Active",
                            Person_Last_Server_Sync_DateTime = DateTime.MinValue
                        };
                        // The person row is inserted before the attempt row is built, because the
                        // attempt copies its Person_ID from this object.
                        CoreDB.Insert(person);

        
                        //Try
                        Dictionary<string, string> Calculations = BackCalculator.Calculate(Try_Cigarettes_Used_Per_Day_Entry_Int, Try_Cigarettes_In_Box_Entry_Int, Try_Price_Per_Box_Entry_Double, Try_Price_Per_Box_Currency_Entry, Try_Years_Smoked_Entry_Int);
                        // The _Int and _Double getters parse without TryParse; the checks above
                        // have already rejected blank or unparsable text, so they succeed here.
                        // Price per cigarette divides the pack price by the pack size: 7.50 for a
                        // box of 24 gives 0.3125. Every key read below must be present in
                        // BackCalculator's dictionary, since the indexer throws on a missing key.
                        table_try_list line = new table_try_list
                        {
                            Try_Hash_For_Server = CoreMaster.SyncHash(),
                            Person_ID = person.Person_ID,           
                            Try_Cigarettes_Used_Per_Day = Try_Cigarettes_Used_Per_Day_Entry_Int,
                            Try_Cigarettes_In_Box = Try_Cigarettes_In_Box_Entry_Int,
                            Try_Price_Per_Box = Try_Price_Per_Box_Entry_Double,
                            Try_Calculate_Price_Per_Cigarette = Try_Price_Per_Box_Entry_Double / Try_Cigarettes_In_Box_Entry_Int,
                            Try_Price_Per_Box_Currency = Try_Price_Per_Box_Currency_Entry,
                            Try_Years_Smoked = Try_Years_Smoked_Entry_Int,
                            Try_Advice = Try_Advice_Entry,

                            Try_Started_DateTime = Try_Started_Entry.ToUniversalTime(),

                            Try_Calculate_1_Week_Amount = Calculations["Week_1_Amount"],
                            Try_Calculate_1_Week_Lifetime = Calculations["Week_1_Lifetime"],
                            Try_Calculate_1_Month_Amount = Calculations["Month_1_Amount"],
                            Try_Calculate_1_Month_Lifetime = Calculations["Month_1_Lifetime"],
                            Try_Calculate_1_Year_Amount = Calculations["Year_1_Amount"],
                            Try_Calculate_1_Year_Lifetime = Calculations["Year_1_Lifetime"],
                            Try_Calculate_5_Year_Amount = Calculations["Year_5_Amount"],
                            Try_Calculate_5_Year_Lifetime = Calculations["Year_5_Lifetime"],
                            Try_Calculate_10_Year_Amount = Calculations["Year_10_Amount"],
                            Try_Calculate_10_Year_Lifetime = Calculations["Year_10_Lifetime"],
                            Try_Calculate_20_Year_Amount = Calculations["Year_20_Amount"],
                            Try_Calculate_20_Year_Lifetime = Calculations["Year_20_Lifetime"],
                            Try_Calculate_Since_Start_Smoking_Cigarettes = Calculations["Since_Start_Smoking_Cigarettes"],
                            Try_Calculate_Since_Start_Wasting_Money = Calculations["Since_Start_Wasting_Money"],
                            Try_Calculate_Since_Start_Wasting_Lifetime = Calculations["Since_Start_Wasting_Lifetime"],

                            Try_Insert_DateTime = CoreClock.DateTimeNow(),
                            Try_Status = "Active",
                            Try_Status_For_Server = "Active",
                            Try_Last_Server_Sync_DateTime = DateTime.MinValue
                        };
                        CoreDB.Insert(line);

                        // Saving the new Try_ID lets Pagemodel_Global choose this attempt as the
                        // current one when its attempt list is rebuilt.
                        CoreRun.Save<int>("Try_ID_Selected", line.Try_ID);

                        // Passes both table names just written, person_list and try_list, to the
                        // list data manager resolved through DependencyService.
                        DependencyService.Get<CoreWSM.interfaces.IList_Data_Manager>().Content_Updated(new List<string>(){"person_list", "try_list"},true); 

                        // The setup-finished flag is set through the main thread, because it is
                        // assigned from inside a command that may run elsewhere.
                        Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                        {
                            ProjectViewmodel.CoreRun_Storage_Project_Instance.App_Cache_Data_First_Setup_Finish = true;
                        });
                    }
                    else
                    {   
                        // Substring drops the newline in front of the first message, so "\nA\nB"
                        // is shown as "A\nB".
                        CoreAlert.Dialog(errorMessages.Substring(1,errorMessages.Length - 1));
                    }

                    CoreLog.debug("Pagemodel_First_Start Try_Start_Command end");
                }
            );
        }
    }

    
    public ICommand User_Login_Command
    {
        get
        {
            return new Command(
                () =>
                {
                    // Opens the login layer through the shared layer navigation; nothing entered
                    // on this form is read or saved.
                    CoreViewmodel.CoreLayerNavigation_Instance.Open(new CoreWSM.layer.layerUser_Login_Form());
                }
            );
        }
    }
  }
}
