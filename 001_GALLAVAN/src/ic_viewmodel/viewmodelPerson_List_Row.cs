/*
 * A display row for one table_person_list record. The constructor copies name, sex, birth date and
 * picture path, and computes the age and the default-picture flag once. The text, zodiac and image
 * properties are recomputed on each read from those stored values. Table_Person_To_Edit_Data
 * reloads the full record by Person_ID on first read. viewmodelTry_List_Row looks rows of this
 * type up in the global person list and copies several of these derived values.
 */
using GALLAVAN.ic_db;
using System;
using System.Linq;
using Xamarin.Forms;
using static CoreWSM.CoreClock;
using static GALLAVAN.ic_pagemodel.Pagemodel_Holder;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelPerson_List_Row
    {
        #region Table_Person_Data
        //**********************************************************************************
        //--------------------- Table_Person_To_Edit_Data --------------------------
        public ic_db.table_person_list table_Person_To_Edit_Data = null;

        /// <summary>
        /// The first get queries person_list and caches the result. A missing Person_ID gives an
        /// empty result, and the [0] index then fails. Assigning null forces a reload.
        /// </summary>
        public ic_db.table_person_list Table_Person_To_Edit_Data
        {
            get
            {
                if (table_Person_To_Edit_Data == null)
                {
                    table_Person_To_Edit_Data = CoreWSM.CoreDB.Query<ic_db.table_person_list>("select * from person_list where Person_ID=? limit 1", this.Person_ID)[0];
                }
                return table_Person_To_Edit_Data;
            }
            set { this.table_Person_To_Edit_Data = value; }
        }
        //--------------------- Person_ID --------------------------
        public int Person_ID { get; set; }
        //--------------------- Person_Name --------------------------
        public string Person_Name { get; set; }
        public string Person_Name_Text {
            get {
                // An age of 0 shows the bare name. Otherwise the result is the name, " - ", the
                // translated Age label, ": " and the number, so Age 34 ends in ": 34".
                if (this.Person_Age == 0)
                {
                    return this.Person_Name;
                }
                else {
                    return this.Person_Name + " - "  + CoreWSM.helper.Translator.Instance["Age"] + ": " + this.Person_Age;
                }
            }
        }
        //--------------------- Person_Sex --------------------------
        public string Person_Sex { get; set; }

        public string Person_Sex_Text
        {
            get {
                // Comparisons are exact and case-sensitive, so only "w" and "m" are recognised.
                // Everything else, including null, "d" and "W", falls to the Divers label. Each
                // label is lower-cased.
                if (this.Person_Sex == "w")
                {
                    return CoreWSM.helper.Translator.Instance["Female"].ToLower();
                }
                else if (this.Person_Sex == "m")
                {
                    return CoreWSM.helper.Translator.Instance["Male"].ToLower();
                }
                else {
                    return CoreWSM.helper.Translator.Instance["Divers"].ToLower();
                }
            }
        }
        //--------------------- Person_Birth_Date --------------------------
        public DateTime Person_Birth_Date { get; set; }

        public string Person_Birth_Date_Zodiac
        {
            get
            {
                return CoreWSM.CoreClock.GetZodiac(this.Person_Birth_Date, CoreWSM.CoreClockFormat.DateOnly);
            }
        }

        public string Person_Birth_Date_Zodiac_Icon
        {
            get
            {
                return CoreWSM.CoreClock.GetZodiacIcon(this.Person_Birth_Date, CoreWSM.CoreClockFormat.DateOnly);
            }
        }
        //---------------------Person_Age --------------------------
        public int Person_Age { get; set; }

        /// <summary>
        /// Shows the date only, followed by the age stored at construction; a 34-year-old gives
        /// "&lt;date&gt; (34)".
        /// </summary>
        public string Person_Birth_Date_Text { get { return string.Format("{0} ({1})", CoreWSM.CoreClock.getDate(this.Person_Birth_Date, CoreWSM.CoreClockFormat.DateOnly), Person_Age); } }

        //--------------------- Person_Picture_Local --------------------------
        public string Person_Picture_Local { set; get; }
        //--------------------- Person_Picture_Is_Default --------------------------
        public bool Person_Picture_Is_Default { get; set; }
        //--------------------- Person_Picture_ImageSource --------------------------
        public ImageSource Person_Picture_ImageSource
        {
            get
            {
                // A blank or null path falls back to the default picture for Person_Sex. A path
                // that CorePictureHelper.Is_Default recognises is loaded as a file, and any other
                // path goes through ToImageSource. A new ImageSource is made on every read.
                if (!string.IsNullOrWhiteSpace(Person_Picture_Local))
                    {
                    if (CoreWSM.CorePictureHelper.Is_Default(Person_Picture_Local))
                    {
                        return ImageSource.FromFile(Person_Picture_Local);
                    }
                    else {
                        return CoreWSM.CorePictureHelper.ToImageSource(Person_Picture_Local);
                    }
                }
                return CoreWSM.CorePictureHelper.Default_User_By_Sex_ImageSource(Person_Sex);   
            }
        }
        //--------------------- Person_Insert_DateTime --------------------------
        public DateTime Person_Insert_DateTime { get; set; }

        //--------------------- Person_Last_Update_DateTime --------------------------
        public DateTime Person_Last_Update_DateTime { get; set; }
        #endregion

        //--------------------- Constructor --------------------------
        public viewmodelPerson_List_Row(ic_db.table_person_list Table_Person_Data_In)
        {
            // This reads the record's Person_ID first, so a null record fails here.
            CoreWSM.debug.CoreLog.debug("viewmodelPerson_List_Row start " + Table_Person_Data_In.Person_ID.ToString(), false);
            //------------ Table_Person_Data_In -------------
            this.Person_ID = Table_Person_Data_In.Person_ID;
            this.Person_Name = Table_Person_Data_In.Person_Name;
            this.Person_Sex = Table_Person_Data_In.Person_Sex;
            this.Person_Birth_Date = Table_Person_Data_In.Person_Birth_Date;
            // Age is computed once and does not change while this row exists, even across a
            // birthday.
            this.Person_Age = CoreWSM.CoreClock.getAge(Table_Person_Data_In.Person_Birth_Date, CoreWSM.CoreClockFormat.DateOnly);
            this.Person_Picture_Local = Table_Person_Data_In.Person_Picture_Local;
            // The flag is computed from the path as stored, which can be empty after the NULL fill
            // in classDB_Manager.
            this.Person_Picture_Is_Default = CoreWSM.CorePictureHelper.Is_Default(this.Person_Picture_Local);
            this.Person_Insert_DateTime = Table_Person_Data_In.Person_Insert_DateTime;
            this.Person_Last_Update_DateTime = Table_Person_Data_In.Person_Last_Update_DateTime;
        }
    }
}
