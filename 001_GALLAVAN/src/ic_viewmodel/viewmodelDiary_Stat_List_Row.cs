/*
 * A flat display row for one table_diary_stat_list record. The constructor keeps the record in
 * Table_Diary_Stat_Data and copies its id, try id, type, trigger, trigger count and last date into
 * plain properties.
 */
using GALLAVAN.ic_db;
using System;
using static CoreWSM.CoreDB;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelDiary_Stat_List_Row
    {
        //--------------------- Table_Diary_Stat_Data --------------------------
        public table_diary_stat_list Table_Diary_Stat_Data { get; set; } = null;

        //--------------------- Diary_Stat_ID --------------------------
        public int Diary_Stat_ID { get; set; }
        //--------------------- Try_ID --------------------------
        public int Try_ID { get; set; }    
        //--------------------- Diary_Stat_Type --------------------------
        public string Diary_Stat_Type { get; set; }
        //--------------------- Diary_Stat_Trigger --------------------------
        public string Diary_Stat_Trigger { get; set; }
        //--------------------- Diary_Stat_Trigger_Count --------------------------
        public int Diary_Stat_Trigger_Count { get; set; }
        //--------------------- Diary_Stat_Last_DateTime --------------------------
        public DateTime Diary_Stat_Last_DateTime { get; set; }

        public viewmodelDiary_Stat_List_Row(table_diary_stat_list Table_Diary_Stat_Data_In)
        {
            CoreWSM.debug.CoreLog.debug("viewmodelDiary_Stat_List_Row add", false);
            // The copies below read through the property, not the parameter, so this assignment
            // has to come first; a null record fails on the next line.
            this.Table_Diary_Stat_Data = Table_Diary_Stat_Data_In;
            this.Diary_Stat_ID = Table_Diary_Stat_Data.Diary_Stat_ID;
            this.Try_ID = Table_Diary_Stat_Data.Try_ID;
            this.Diary_Stat_Type = Table_Diary_Stat_Data.Diary_Stat_Type;
            this.Diary_Stat_Trigger = Table_Diary_Stat_Data.Diary_Stat_Trigger;
            this.Diary_Stat_Trigger_Count = Table_Diary_Stat_Data.Diary_Stat_Trigger_Count;
            // Values are copied once, so replacing Table_Diary_Stat_Data later does not update
            // these properties.
            this.Diary_Stat_Last_DateTime = Table_Diary_Stat_Data.Diary_Stat_Last_DateTime;
        }
    }
}
