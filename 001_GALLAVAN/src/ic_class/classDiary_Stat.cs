/*
 * Keeps per-trigger counters in diary_stat_list in step with a diary entry's selections. IRD
 * compares the new and old selection lists for one try and stat type. A newly chosen trigger adds
 * one to its Active row or inserts that row, and a dropped trigger takes one off or loses its row.
 */
using CoreWSM.helper;
using GALLAVAN.ic_db;
using System;
using System.Collections.Generic;

namespace GALLAVAN.ic_class
{
    public class classDiary_Stat
    {
        /// <summary>
        /// Both lists must be non-null. Diary_Items_Old_Selected is changed in place: items found
        /// in both lists are removed from it, so afterwards it holds only the deselected items.
        /// Example: old [A, B] and new [B, C] adds one to C, leaves B as is and takes one from A.
        /// </summary>
        public static void IRD(int Try_ID, List<string> Diary_Items_Selected, List<string> Diary_Items_Old_Selected, string Diary_Stat_Type, DateTime Diary_Stat_Last_DateTime)
        {
            foreach (string selected_item in Diary_Items_Selected)
            {
                if (Diary_Items_Old_Selected.Contains(selected_item) == false)
                {
                    // Only rows with status Active are matched, and if there are several, only the
                    // first row found is changed.
                    List<table_diary_stat_list> diary_stat_list = CoreWSM.CoreDB.Query<table_diary_stat_list>("select * from diary_stat_list where Try_ID=? and Diary_Stat_Type=? and Diary_Stat_Trigger=? and Diary_Stat_Status_For_Server=?", new object[] { Try_ID, Diary_Stat_Type, selected_item, "Active" });
                    if (diary_stat_list.Count > 0)
                    {
                        diary_stat_list[0].Diary_Stat_Trigger_Count = diary_stat_list[0].Diary_Stat_Trigger_Count + 1;
                        diary_stat_list[0].Diary_Stat_Last_DateTime = Diary_Stat_Last_DateTime;
                        // A changed row gets the same sync time as a newly inserted one, which
                        // keeps the default DateTime.MinValue.
                        diary_stat_list[0].Diary_Stat_Last_Server_Sync_DateTime = DateTime.MinValue;
                        diary_stat_list[0].Diary_Stat_Status_For_Server = "Active";
                        CoreWSM.CoreDB.Update(diary_stat_list[0]);
                    }
                    else
                    {
                        // A new row starts at a count of 1 with a fresh hash from SyncHash.
                        CoreWSM.CoreDB.Insert(new table_diary_stat_list { Diary_Stat_Hash_For_Server = CoreWSM.CoreMaster.SyncHash(), Try_ID = Try_ID, Diary_Stat_Type = Diary_Stat_Type, Diary_Stat_Trigger = selected_item, Diary_Stat_Trigger_Count = 1, Diary_Stat_Last_DateTime = Diary_Stat_Last_DateTime, Diary_Stat_Status_For_Server = "Active" });
                    }
                }
                else
                {
                    Diary_Items_Old_Selected.Remove(selected_item);
                }
            }

            if (Diary_Items_Old_Selected.Count > 0)
            {
                foreach (string diary_old_item in Diary_Items_Old_Selected)
                {
                    List<table_diary_stat_list> diary_stat_list = CoreWSM.CoreDB.Query<table_diary_stat_list>("select * from diary_stat_list where Try_ID=? and Diary_Stat_Type=? and Diary_Stat_Trigger=? and Diary_Stat_Status_For_Server=?", new object[] { Try_ID, Diary_Stat_Type, diary_old_item, "Active" });
                    if (diary_stat_list.Count > 0)
                    {
                        // A count of 1 or less deletes the row rather than storing zero.
                        if (diary_stat_list[0].Diary_Stat_Trigger_Count > 1)
                        {
                            diary_stat_list[0].Diary_Stat_Trigger_Count = diary_stat_list[0].Diary_Stat_Trigger_Count - 1;
                            diary_stat_list[0].Diary_Stat_Last_DateTime = Diary_Stat_Last_DateTime;
                            diary_stat_list[0].Diary_Stat_Last_Server_Sync_DateTime = DateTime.MinValue;
                            diary_stat_list[0].Diary_Stat_Status_For_Server = "Active";
                            CoreWSM.CoreDB.Update(diary_stat_list[0]);
                        }
                        else
                        {
                            CoreWSM.CoreDB.Delete(diary_stat_list[0]);
                        }

                    }
                }
            }
        }
    }
}
