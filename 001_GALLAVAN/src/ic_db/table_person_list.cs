/*
 * SQLite-net mapping of person_list, holding a person's profile, a local picture path, timestamps
 * and the fields that pair the row with a server copy. SQLite generates Person_ID on insert, and
 * try_list rows carry a column of the same name.
 */
using SQLite;
using System;

namespace GALLAVAN.ic_db
{
    [Table("person_list")]
    public class table_person_list
    {
        [PrimaryKey, AutoIncrement]
        public int Person_ID { get; set; }
        [Indexed]
        public string Person_Hash_For_Server { get; set; }
        [Indexed]
        public int Person_ID_On_Server { get; set; }
        [Indexed]
        public string Person_Name { get; set; }
        public string Person_Sex { get; set; }
        public DateTime Person_Birth_Date { get; set; }
        public string Person_Picture_Local { get; set; }
        public DateTime Person_Insert_DateTime { get; set; }
        public DateTime Person_Last_Update_DateTime { get; set; }
        public DateTime Person_Last_Server_Sync_DateTime { get; set; }
        [Indexed]
        public string Person_Status_For_Server { get; set; }
    }
}
