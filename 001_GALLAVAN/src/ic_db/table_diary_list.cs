using SQLite;
using System;

namespace GALLAVAN.ic_db
{
    /// <summary>
    /// One craving diary entry of a try. Feelings and doings are comma-joined chip keys, with
    /// whom is a single key.
    /// </summary>
    [Table("diary_list")]
    public class table_diary_list
    {
        [PrimaryKey, AutoIncrement]
        public int Diary_ID { get; set; }
        [Indexed]
        public string Diary_Hash_For_Server { get; set; }
        [Indexed]
        public int Try_ID { get; set; }
        public int Diary_Desire { get; set; }
        public int Diary_Did_Smoke { get; set; }
        public int Diary_Did_Smoke_How_Much { get; set; }
        public string Diary_Feelings { get; set; }
        public string Diary_What_Are_Y_Doing { get; set; }
        public string Diary_With_Whom_Are_Y { get; set; }
        [Indexed]
        public DateTime Diary_Insert_DateTime { get; set; }
        public DateTime Diary_Last_Update_DateTime { get; set; }
        public DateTime Diary_Last_Server_Sync_DateTime { get; set; }
        [Indexed]
        public string Diary_Status_For_Server { get; set; }
    }
}
