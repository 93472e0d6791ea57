/*
 * SQLite-net mapping of diary_stat_list, with one row per try, stat type and trigger and a running
 * count of how often that trigger was chosen. classDiary_Stat finds and changes rows by Try_ID,
 * Diary_Stat_Type, Diary_Stat_Trigger and a status of "Active".
 */
using SQLite;
using System;

namespace GALLAVAN.ic_db
{
    [Table("diary_stat_list")]
    public class table_diary_stat_list
    {
        [PrimaryKey, AutoIncrement]
        public int Diary_Stat_ID { get; set; }
        [Indexed]
        public string Diary_Stat_Hash_For_Server { get; set; }
        [Indexed]
        public int Diary_Stat_ID_On_Server { get; set; }
        [Indexed]
        public int Try_ID { get; set; }
        [Indexed]
        public string Diary_Stat_Type { get; set; }
        [Indexed]
        public string Diary_Stat_Trigger { get; set; }
        [Indexed]
        public int Diary_Stat_Trigger_Count { get; set; }
        public DateTime Diary_Stat_Last_DateTime { get; set; } //Last time the Trigger occured
        public DateTime Diary_Stat_Last_Server_Sync_DateTime { get; set; }
        [Indexed]
        public string Diary_Stat_Status_For_Server { get; set; }
    }
}
