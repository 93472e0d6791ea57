/*
 * Turns one table_diary_list record into a display row for a diary list. The constructor copies
 * the record's fields and derives everything shown: the desire color from the app resources, a
 * two-column star split for the desire bar, and a smoke icon with its color. It also builds
 * readable labels by matching the comma-separated feeling, activity and company columns against
 * the ConfigProject option lists. Table_Diary_To_Edit_Data reloads the full record from diary_list
 * by Diary_ID on first read, because the constructor does not keep the record it was given.
 */
using GALLAVAN.fenrotia;
using GALLAVAN.ic_db;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using static CoreWSM.CoreClock;
using static CoreWSM.CoreDB;
using static GALLAVAN.fenrotia.ConfigProject;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelDiary_List_Row
    {

        #region Table_Diary_Data
        //**********************************************************************************
        //--------------------- Table_Diary_To_Edit_Data --------------------------
        public ic_db.table_diary_list table_Diary_To_Edit_Data = null;

        /// <summary>
        /// The first get runs the query and caches the row; later gets return the cache. A Diary_ID
        /// with no row gives an empty result, and the [0] index then fails.
        /// </summary>
        public ic_db.table_diary_list Table_Diary_To_Edit_Data
        {
            get
            {
                if (table_Diary_To_Edit_Data == null)
                {
                    table_Diary_To_Edit_Data = CoreWSM.CoreDB.Query<ic_db.table_diary_list>("select * from diary_list where Diary_ID=? limit 1", this.Diary_ID)[0];
                }
                return table_Diary_To_Edit_Data;
            }
            // Assigning a record skips the query; assigning null makes the next get reload from
            // the database.
            set {
                this.table_Diary_To_Edit_Data = value; 
            }
        }
        //--------------------- Diary_ID --------------------------
        public int Diary_ID { get; set; }
        //--------------------- Diary_Border_Color  --------------------------
        public Color Diary_Border_Color
        {
            get
            {
                // Only the value 1 marks a smoked entry; every other value gives no border.
                if (this.Diary_Did_Smoke == 1) {
                    return (Color)Application.Current.Resources["colorRed"];
                }
                
                return Color.Transparent;
            }
        }
        //--------------------- Try_ID --------------------------
        public int Try_ID { get; set; }
        //--------------------- Diary_Desire --------------------------
        public int Diary_Desire { get; set; }

        public Color Diary_Desire_Color { get; set; }

        public string Diary_Desire_Text { get {
                // The translation key is built from the number, so Desire 3 reads the key
                // "Desire_3".
                return CoreWSM.helper.Translator.Instance["Desire_" + this.Diary_Desire.ToString()];
            } }

        public Color Diary_Did_Smoke_Icon_Color { get; set; }

        public ColumnDefinitionCollection Diary_Desire_Column { get; set; }
        //--------------------- Diary_Did_Smoke --------------------------
        public int Diary_Did_Smoke { get; set; }


        public string Diary_Did_Smoke_Icon { get; set; }
        //--------------------- Diary_Did_Smoke_How_Much --------------------------

        public int Diary_Did_Smoke_How_Much { get; set; }

        //--------------------- Diary_Feelings --------------------------
        public List<string> Diary_Feelings_List { get; set; }
        public string Diary_Feelings_Text { get; set; }
        //--------------------- Diary_What_Are_Y_Doing --------------------------
        public List<string> Diary_What_Are_Y_Doing_List { get; set; }
        public string Diary_What_Are_Y_Doing_Text { get; set; }
        //--------------------- Diary_With_Whom_Are_Y --------------------------
        public List<string> Diary_With_Whom_Are_Y_List { get; set; }
        public string Diary_With_Whom_Are_Y_Text { get; set; }
        //--------------------- Diary_Insert_DateTime --------------------------
        public DateTime Diary_Insert_DateTime { get; set; }
        public string Diary_Insert_DateTime_Local { get; set; }

        #endregion

        public ICommand OpenVoucherCommand
        {
            get
            {
                return new Command((e) =>
                {
                });
            }
        }

        //--------------------- Constructor --------------------------
        public viewmodelDiary_List_Row(ic_db.table_diary_list Table_Diary_Data_In)
        {
            CoreWSM.debug.CoreLog.debug("viewmodelDiary_List_Row add", false);
            //------------ Table_Diary_Data_In -------------
            this.Diary_ID = Table_Diary_Data_In.Diary_ID;
            this.Try_ID = Table_Diary_Data_In.Try_ID;           
            this.Diary_Desire = Table_Diary_Data_In.Diary_Desire;
            // Resource keys follow the same pattern without the underscore, for example "Desire3";
            // a desire value with no such resource makes the lookup fail.
            this.Diary_Desire_Color = (Color)Application.Current.Resources["Desire"+ this.Diary_Desire];
            // The fraction is (Desire + 1) * 2 / 10. Desire 0 gives 0.2, Desire 2 gives 0.6 (a 0.6
            // / 0.4 split), and Desire 4 gives 1.0 with an empty second column. The two stars
            // always add up to 1, and both stay between 0 and 1 only for Desire 0 to 4.
            double diary_Desire_Fraction = (Table_Diary_Data_In.Diary_Desire + 1d) * 2d / 10d;
            this.Diary_Desire_Column = new ColumnDefinitionCollection() {
                new ColumnDefinition() { Width = new GridLength(diary_Desire_Fraction, GridUnitType.Star) },
                new ColumnDefinition() { Width = new GridLength(1 - diary_Desire_Fraction, GridUnitType.Star) }
            };
            this.Diary_Did_Smoke = Table_Diary_Data_In.Diary_Did_Smoke;
            // This uses the same rule as Diary_Border_Color: exactly 1 gets the red smoking icon,
            // anything else the green ban icon.
            if (this.Diary_Did_Smoke == 1)
            {
                this.Diary_Did_Smoke_Icon = "fas-smoking";
                this.Diary_Did_Smoke_Icon_Color = (Color)Application.Current.Resources["colorRed"];
            }
            else {
                this.Diary_Did_Smoke_Icon = "fas-smoking-ban";
                this.Diary_Did_Smoke_Icon_Color = (Color)Application.Current.Resources["colorGreen"];
            }
            
            this.Diary_Did_Smoke_How_Much = Table_Diary_Data_In.Diary_Did_Smoke_How_Much;
            // StringSplitOptions.None keeps empty pieces, so "a,,b" yields "a", "", "b", and an
            // empty column yields one empty string. Items are later compared exactly, spaces
            // included.
            this.Diary_Feelings_List = Table_Diary_Data_In.Diary_Feelings.Split(new string[] { "," }, StringSplitOptions.None).ToList<string>();
            string diary_Feelings_Text = "";
            // The label follows the order of Possible_Feeling, not the stored order, and stored
            // keys missing from that list are left out.
            foreach (CoreWSM.viewmodel.viewmodelKV_Color e in ConfigProject.Possible_Feeling) {
                if (this.Diary_Feelings_List.Contains(e.Key)) {
                    diary_Feelings_Text += e.Value + ", ";
                }
            }
            // This drops the ", " after the last item, so "X, Y, " becomes "X, Y". When nothing
            // matched, the text property stays null rather than empty.
            if (diary_Feelings_Text.Length > 0)
            {
                this.Diary_Feelings_Text = diary_Feelings_Text.Substring(0, diary_Feelings_Text.Length - 2);
            }
            // Activities and company go through the same split, match and trim steps, using
            // Possible_Doing and Possible_Whom.
            this.Diary_What_Are_Y_Doing_List = Table_Diary_Data_In.Diary_What_Are_Y_Doing.Split(new string[] { "," }, StringSplitOptions.None).ToList<string>();
            string diary_What_Are_Y_Doing_Text = "";
            foreach (CoreWSM.viewmodel.viewmodelKV_Color e in ConfigProject.Possible_Doing)
            {
                if (this.Diary_What_Are_Y_Doing_List.Contains(e.Key))
                {
                    diary_What_Are_Y_Doing_Text += e.Value + ", ";
                }
            }
            if(diary_What_Are_Y_Doing_Text.Length > 0)
            {
                this.Diary_What_Are_Y_Doing_Text = diary_What_Are_Y_Doing_Text.Substring(0, diary_What_Are_Y_Doing_Text.Length -2);
            }
            this.Diary_With_Whom_Are_Y_List = Table_Diary_Data_In.Diary_With_Whom_Are_Y.Split(new string[] { "," }, StringSplitOptions.None).ToList<string>();  
            string diary_With_Whom_Are_Y_Text = "";
            foreach (CoreWSM.viewmodel.viewmodelKV_Color e in ConfigProject.Possible_Whom)
            {
                if (this.Diary_With_Whom_Are_Y_List.Contains(e.Key))
                {
                    diary_With_Whom_Are_Y_Text += e.Value + ", ";
                }
            }
            if (diary_With_Whom_Are_Y_Text.Length > 0)
            {
                this.Diary_With_Whom_Are_Y_Text = diary_With_Whom_Are_Y_Text.Substring(0, diary_With_Whom_Are_Y_Text.Length - 2);
            }
            this.Diary_Insert_DateTime = Table_Diary_Data_In.Diary_Insert_DateTime;
            // The text is formatted once here, so later assignments to Diary_Insert_DateTime do
            // not change it.
            this.Diary_Insert_DateTime_Local = CoreWSM.CoreClock.getDateTimeShort(this.Diary_Insert_DateTime);
        }
    }
}
