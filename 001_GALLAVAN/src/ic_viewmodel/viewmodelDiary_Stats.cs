/*
 * Holds one diary date and exposes its month number, month name, year and short date text, each
 * computed from Diary_Insert_DateTime on every read. BMI, weight and smoking state are plain
 * settable values that the constructor leaves at their defaults.
 */
using CoreWSM.viewmodel;
using System;
using static CoreWSM.helper.Translator;
using GALLAVAN.ic_db;
using GALLAVAN.ic_pagemodel;
using CoreWSM;
using static CoreWSM.CoreClock;
using static CoreWSM.debug.CoreLog;
using static GALLAVAN.ic_pagemodel.Pagemodel_Holder;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelDiary_Stats
    {
        public double Diary_UserBMI { get; set; }
        public double Diary_UserWeightInKG { get; set; }
        public string Diary_Smoking_State { get; set; }
        public DateTime Diary_Insert_DateTime { get; set; }
        /// <summary>
        /// The month number has no padding, so March gives "3".
        /// </summary>
        public string Diary_Stat_Month { get { return Diary_Insert_DateTime.Month.ToString(); } }
        public string Diary_Stat_Month_Name { get { return CoreWSM.CoreClock.getMonthName(Diary_Insert_DateTime.Month); } }
        public string Diary_Stat_Year { get { return Diary_Insert_DateTime.Year.ToString(); } }
        public string Diary_Stat_Date { get { return CoreWSM.CoreClock.getDateTimeShort(this.Diary_Insert_DateTime, CoreWSM.CoreClockFormat.DateOnly); } }


        public viewmodelDiary_Stats(DateTime Diary_Insert_DateTime_In)
        {
            CoreWSM.debug.CoreLog.debug("viewmodelDiary_Stats add", false);
            this.Diary_Insert_DateTime = Diary_Insert_DateTime_In;
            // This log line reads the derived properties, so it must come after the date is
            // assigned.
            CoreWSM.debug.CoreLog.debug("viewmodelDiary_Stats added " + this.Diary_Stat_Year + " " + this.Diary_Stat_Month_Name, false);
        }
    }
}
