/*
 * A display row for one table_try_list record joined with its person. The constructor copies the
 * try's smoking figures, the already formatted calculation strings and the status. It then finds
 * the person with the same Person_ID in Pagemodel_Global_Instance.Person_List_OC and copies that
 * row's display values. The status texts and titles all compare Try_Status with exactly "Active".
 * Table_Try_To_Edit_Data reloads the full record by Try_ID on first read.
 */
using GALLAVAN.ic_db;
using GALLAVAN.ic_pagemodel;
using System;
using System.Linq;
using Xamarin.Forms;
using static CoreWSM.CoreClock;
using static CoreWSM.CoreDB;
using static GALLAVAN.ic_pagemodel.Pagemodel_Holder;
using static CoreWSM.helper.Translator;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelTry_List_Row
    {
        #region Table_Try_Data
        //**********************************************************************************
        #region User Values
        //--------------------- Table_Try_To_Edit_Data --------------------------
        public ic_db.table_try_list table_Try_To_Edit_Data = null;
        /// <summary>
        /// The first get queries try_list and caches the row; a missing Try_ID gives an empty
        /// result, and the [0] index then fails. Assigning a record skips the query, and assigning
        /// null forces a reload.
        /// </summary>
        public ic_db.table_try_list Table_Try_To_Edit_Data
        {
            get
            {
                if (table_Try_To_Edit_Data == null)
                {
                    table_Try_To_Edit_Data = CoreWSM.CoreDB.Query<ic_db.table_try_list>("select * from try_list where Try_ID=? limit 1", this.Try_ID)[0];
                }
                return table_Try_To_Edit_Data;
            }

            set {
                this.table_Try_To_Edit_Data = value;
            }
        }
        //--------------------- Viewmodel Person Data --------------------------
        public viewmodelPerson_List_Row ViewmodelPerson_List_Row_Data { get; set; }
        //--------------------- Table_Try_Data --------------------------
        public int Try_ID { get; set; }
        public string Try_Select_Text {
            get {
                string status_Suffix = "";
                // Without a matching person only the start date is shown. With one, the text is
                // the person's Person_Name_Text, " - ", the start date and, for a status other
                // than "Active", a space and the Canceled label.
                if (this.ViewmodelPerson_List_Row_Data == null){
                    return this.Try_Started_DateTime_Text;
                }
                // The comparison is exact, so null, empty or differently cased values all count as
                // not active.
                if (this.Try_Status != "Active")
                {
                    status_Suffix += " " + CoreWSM.helper.Translator.Instance["Canceled"];
                }
               
                return this.ViewmodelPerson_List_Row_Data.Person_Name_Text + " - " + this.Try_Started_DateTime_Text + status_Suffix;
            }
        }

        public string Try_Title_Text { get {
                // Canceled tries get " / " and the Canceled label appended to the same started-on
                // text.
                if (this.Try_Status != "Active")
                {
                    return CoreWSM.helper.Translator.Instance["Try_Started"] + " " + CoreWSM.CoreClock.getDate(this.Try_Started_DateTime) + " / " + CoreWSM.helper.Translator.Instance["Canceled"];
                }
                return CoreWSM.helper.Translator.Instance["Try_Started"] + " " + CoreWSM.CoreClock.getDate(this.Try_Started_DateTime);
            }
        }
        #endregion

        //-------------------- viewmodel for person data ------------------------
        public int Person_ID { get; set; }

        /// <summary>
        /// These person values are copied from the matched person row in the constructor and stay
        /// null when no row matches.
        /// </summary>
        public string Person_Name { get; set; }

        public string Person_Sex { get; set; }

        public string Person_Birth_Date_Zodiac { get; set; }

        public string Person_Birth_Date_Zodiac_Icon { get; set; }

        public string Person_Birth_Date_Text { get; set; }

        public ImageSource Person_Picture_ImageSource { get; set; }

       #region Try Values
        public int Try_Cigarettes_Used_Per_Day { get; set; }
        //--------------------- Try_Cigarettes_In_Box --------------------------
        public int Try_Cigarettes_In_Box { get; set; }
        //--------------------- Try_Price_Per_Box --------------------------
        public double Try_Price_Per_Box { get; set; }
        //--------------------- Try_Calculate_Price_Per_Cigarette --------------------------
        public double Try_Calculate_Price_Per_Cigarette { get; set; }
        //--------------------- Try_Currency--------------------------
        public string Try_Price_Per_Box_Currency { get; set; }
        //--------------------- Try_Years_Smoked --------------------------
        public int Try_Years_Smoked { get; set; }
        //--------------------- Try_Advice --------------------------
        public string Try_Advice { get; set; }
        //--------------------- Try_Started_DateTime--------------------------
        public DateTime Try_Started_DateTime { get; set; }
        /// <summary>
        /// Shows the date only, formatted on every read.
        /// </summary>
        public string Try_Started_DateTime_Text { get { return CoreWSM.CoreClock.getDate(this.Try_Started_DateTime); } }

        //***************** Calculate **************************
       
        //*** Sweet 1 week ***
        public string Try_Calculate_1_Week_Amount { get; set; }
        /// <summary>
        /// This pair, the pairs down to 20 years and the Since_Start values are text copied from
        /// the record as is; this class does no arithmetic on them.
        /// </summary>
        public string Try_Calculate_1_Week_Lifetime { get; set; }

        //*** Sweet 1 month ***
        public string Try_Calculate_1_Month_Amount { get; set; }
        public string Try_Calculate_1_Month_Lifetime { get; set; }

        //*** Sweet 1 year ***
        public string Try_Calculate_1_Year_Amount { get; set; }
        public string Try_Calculate_1_Year_Lifetime { get; set; }

        //*** Sweet 5 years ***
        public string Try_Calculate_5_Year_Amount { get; set; }
        public string Try_Calculate_5_Year_Lifetime { get; set; }

        //*** Sweet 10 years ***
        public string Try_Calculate_10_Year_Amount { get; set; }
        public string Try_Calculate_10_Year_Lifetime { get; set; }

        //*** Sweet 20 years ***
        public string Try_Calculate_20_Year_Amount { get; set; }
        public string Try_Calculate_20_Year_Lifetime { get; set; }

        //*** Try_Calculate_Since_Start_Smoking_Cigarettes ***
        public string Try_Calculate_Since_Start_Smoking_Cigarettes { get; set; }

        //*** Try_Calculate_Since_Start_Wasting_Money ***
        public string Try_Calculate_Since_Start_Wasting_Money { get; set; }

        //*** Try_Calculate_Since_Start_Wasting_Lifetime ***
        public string Try_Calculate_Since_Start_Wasting_Lifetime { get; set; }

        //--------------------- Try_Insert_DateTime--------------------------
        public DateTime Try_Insert_DateTime { get; set; }

        public DateTime Try_Last_Update_DateTime { get; set; }

        public string Try_Status { get; set; }
        /// <summary>
        /// The text is empty for an active try. Try_Status_Text_Visible uses the same test, so the
        /// label shows exactly when this text is set.
        /// </summary>
        public string Try_Status_Text {
            get
            {
                if (this.Try_Status != "Active")
                {
                    return CoreWSM.helper.Translator.Instance["Try_Canceled"];
                }
                return "";
            }
        }

        public bool Try_Status_Text_Visible {
            get {
                if (this.Try_Status != "Active")
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
        #endregion

        //--------------------- Constructor --------------------------
        public viewmodelTry_List_Row(ic_db.table_try_list Try_Data_In)
        {

            // A null record fails at the first field read below.
            CoreWSM.debug.CoreLog.debug("viewmodelTry_List_Row start 1", false);
            //------------ Table_Try_Data_In -------------
            this.Try_ID = Try_Data_In.Try_ID;
            this.Person_ID = Try_Data_In.Person_ID;
            this.Try_Cigarettes_Used_Per_Day = Try_Data_In.Try_Cigarettes_Used_Per_Day;
            this.Try_Cigarettes_In_Box = Try_Data_In.Try_Cigarettes_In_Box;
            this.Try_Price_Per_Box = Try_Data_In.Try_Price_Per_Box;
            this.Try_Calculate_Price_Per_Cigarette = Try_Data_In.Try_Calculate_Price_Per_Cigarette;
            this.Try_Price_Per_Box_Currency = Try_Data_In.Try_Price_Per_Box_Currency;
            this.Try_Years_Smoked = Try_Data_In.Try_Years_Smoked;
            this.Try_Advice = Try_Data_In.Try_Advice;
            this.Try_Started_DateTime = Try_Data_In.Try_Started_DateTime;

            //------------ Try_Sweet_Column -------------
            this.Try_Calculate_1_Week_Amount = Try_Data_In.Try_Calculate_1_Week_Amount;
            this.Try_Calculate_1_Week_Lifetime = Try_Data_In.Try_Calculate_1_Week_Lifetime;

            this.Try_Calculate_1_Month_Amount = Try_Data_In.Try_Calculate_1_Month_Amount;
            this.Try_Calculate_1_Month_Lifetime = Try_Data_In.Try_Calculate_1_Month_Lifetime;

            this.Try_Calculate_1_Year_Amount = Try_Data_In.Try_Calculate_1_Year_Amount;
            this.Try_Calculate_1_Year_Lifetime = Try_Data_In.Try_Calculate_1_Year_Lifetime;

            this.Try_Calculate_5_Year_Amount = Try_Data_In.Try_Calculate_5_Year_Amount;
            this.Try_Calculate_5_Year_Lifetime = Try_Data_In.Try_Calculate_5_Year_Lifetime;

            this.Try_Calculate_10_Year_Amount = Try_Data_In.Try_Calculate_10_Year_Amount;
            this.Try_Calculate_10_Year_Lifetime = Try_Data_In.Try_Calculate_10_Year_Lifetime;

            this.Try_Calculate_20_Year_Amount = Try_Data_In.Try_Calculate_20_Year_Amount;
            this.Try_Calculate_20_Year_Lifetime = Try_Data_In.Try_Calculate_20_Year_Lifetime;

            this.Try_Calculate_Since_Start_Smoking_Cigarettes = Try_Data_In.Try_Calculate_Since_Start_Smoking_Cigarettes;
            this.Try_Calculate_Since_Start_Wasting_Money = Try_Data_In.Try_Calculate_Since_Start_Wasting_Money;
            this.Try_Calculate_Since_Start_Wasting_Lifetime = Try_Data_In.Try_Calculate_Since_Start_Wasting_Lifetime;

            this.Try_Started_DateTime = Try_Data_In.Try_Started_DateTime;
            this.Try_Insert_DateTime = Try_Data_In.Try_Insert_DateTime;
            this.Try_Last_Update_DateTime = Try_Data_In.Try_Last_Update_DateTime;

            this.Try_Status = Try_Data_In.Try_Status;

            //------------ Try_Person_Data -------------
            this.ViewmodelPerson_List_Row_Data = Pagemodel_Global_Instance.Person_List_OC.FirstOrDefault(x => x.Person_ID == this.Person_ID);
            // The lookup above reads Person_List_OC as it is at this moment. FirstOrDefault takes
            // the first row with the same Person_ID, and gives null if persons are not loaded yet,
            // which leaves every person field null. For this reason classDB_Manager and
            // classList_Data_Manager refresh persons before tries.
            if (this.ViewmodelPerson_List_Row_Data != null) {
                this.Person_Name = this.ViewmodelPerson_List_Row_Data.Person_Name;
                this.Person_Sex = this.ViewmodelPerson_List_Row_Data.Person_Sex;
                // The birth date text carries the age that the person row computed when it was
                // built.
                this.Person_Birth_Date_Text = this.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Text;
                this.Person_Birth_Date_Zodiac_Icon = this.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac_Icon;
                this.Person_Birth_Date_Zodiac = this.ViewmodelPerson_List_Row_Data.Person_Birth_Date_Zodiac;
                // The person row builds a new ImageSource on each read, but the one taken here is
                // kept. A later picture change shows only after this row is rebuilt.
                this.Person_Picture_ImageSource = this.ViewmodelPerson_List_Row_Data.Person_Picture_ImageSource;
            }
            CoreWSM.debug.CoreLog.debug("viewmodelTry_List_Row start fertig", false);
        }
    }
}
