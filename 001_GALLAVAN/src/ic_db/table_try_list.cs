/*
 * SQLite-net mapping of try_list, with one row per attempt tied to a person through Person_ID. It
 * stores the inputs of BackCalculator.Calculate next to its results, and the Try_Calculate_*
 * columns mirror the keys Calculate returns, such as Week_1_Amount.
 */
using SQLite;
using System;

namespace GALLAVAN.ic_db
{
    [Table("try_list")]
    public class table_try_list
    {
        /// <summary>
        /// This is an auto-increment key, and diary_stat_list rows refer to an attempt through a
        /// Try_ID column of the same name.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Try_ID { get; set; }
        [Indexed]
        public string Try_Hash_For_Server { get; set; }
        [Indexed]
        public int Try_ID_On_Server { get; set; }
        [Indexed]
        public int Person_ID { get; set; }
        public int Try_Cigarettes_Used_Per_Day { get; set; }
        public int Try_Cigarettes_In_Box { get; set; }
        public double Try_Price_Per_Box { get; set; }
        /// <summary>
        /// Calculate works out a price per cigarette but does not return it, so no key of its
        /// dictionary fills this column.
        /// </summary>
        public double Try_Calculate_Price_Per_Cigarette { get; set; }
        public string Try_Price_Per_Box_Currency { get; set; }
        public int Try_Years_Smoked { get; set; }
        public string Try_Advice { get; set; }
        public DateTime Try_Started_DateTime { get; set; }
        /// <summary>
        /// These columns hold display text with a currency and culture-specific separators, such as
        /// "56 EUR" or "23h 20m ", so they cannot be summed or compared as numbers.
        /// </summary>
        public string Try_Calculate_1_Week_Amount { get; set; }
        public string Try_Calculate_1_Week_Lifetime { get; set; }
        public string Try_Calculate_1_Month_Amount { get; set; }
        public string Try_Calculate_1_Month_Lifetime { get; set; }
        public string Try_Calculate_1_Year_Amount { get; set; }
        public string Try_Calculate_1_Year_Lifetime { get; set; }
        public string Try_Calculate_5_Year_Amount { get; set; }
        public string Try_Calculate_5_Year_Lifetime { get; set; }
        public string Try_Calculate_10_Year_Amount { get; set; }
        public string Try_Calculate_10_Year_Lifetime { get; set; }
        public string Try_Calculate_20_Year_Amount { get; set; }
        public string Try_Calculate_20_Year_Lifetime { get; set; }
        public string Try_Calculate_Since_Start_Smoking_Cigarettes { get; set; }
        public string Try_Calculate_Since_Start_Wasting_Money { get; set; }
        public string Try_Calculate_Since_Start_Wasting_Lifetime { get; set; }
        public DateTime Try_Insert_DateTime { get; set; }
        public DateTime Try_Last_Update_DateTime { get; set; }
        [Indexed]
        public string Try_Status { get; set; }
        public DateTime Try_Last_Server_Sync_DateTime { get; set; }
        [Indexed]
        public string Try_Status_For_Server { get; set; }
    }
}
