/*
 * Syncs person, diary and try rows in both directions between the local database and a server
 * through CoreUserSync, and is registered as IUser_Manager. Sync_User_Data runs only for a
 * positive User_ID. When sending is enabled, it gathers rows changed since the last sync, or never
 * synced, and serialises each table to JSON. It then passes that content to Start_To_Sync and
 * applies the returned deletions and inserts or updates table by table. Finally it tells
 * IList_Data_Manager which tables changed. The login and logout hooks have empty bodies.
 */
using System;
using System.Collections.Generic;
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_page;
using Xamarin.Forms;
using Forms9Patch;
using GALLAVAN.ic_db;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(GALLAVAN.ic_service.classUser_Manager))]
namespace GALLAVAN
{
    namespace ic_service
    {
        class classUser_Manager : IUser_Manager
        {

            /// <summary>
            /// Returns true only when at least one table was touched by the server's reply. It
            /// returns false for a User_ID of zero or less, for a reply that touches nothing, or
            /// after a caught exception.
            /// </summary>
            public bool Sync_User_Data(bool Send_User_Content_To_API = true)
            {

                if (CoreRun.Get<int>("User_ID") > 0) {

                    // Collects the names of the tables changed by this sync. Each add is guarded
                    // by Contains, so a name appears once even when both a delete and an update
                    // hit the same table.
                    List<string> Sync_Tables = new List<string>();
                    // Init is called with the send flag before Get_Last_DateTime reads the time
                    // that the queries below compare against.
                    CoreUserSync.Init(Send_User_Content_To_API);

                    DateTime Last_Sync_DateTime = CoreUserSync.Get_Last_DateTime();
                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data start", false); }

                    try
                    {
                        /*
                         * Create Content Dictionary for Server
                         */

                        Dictionary<string, string> API_Content = new Dictionary<string, string>();


                        // Send Content from App to API
                        if (Send_User_Content_To_API)
                        {

                            // Get Person List
                            List<ic_db.table_person_list> Person_Table_List = CoreDB.Query<ic_db.table_person_list>("select * from person_list where " +
                                                                                            "Person_Insert_DateTime>=? or " +
                                                                                            "Person_Last_Update_DateTime>=? or " +
                                                                                            "Person_Last_Server_Sync_DateTime=?",
                                                                                            Last_Sync_DateTime, Last_Sync_DateTime, DateTime.MinValue);

                            // A key is added only when its query found rows, so API_Content stays
                            // empty when nothing changed or when sending is off. A row is picked
                            // if its insert or update time is at or after the last sync time, or
                            // if its last server sync equals DateTime.MinValue. For example, with
                            // a last sync at 10:00, a row updated at exactly 10:00 is sent again.
                            if (Person_Table_List.Count > 0)
                            {
                                API_Content["Person_List_From_DB"] = CoreCoding.SerializeToJson(Person_Table_List);
                            }

                            // Get Diary list
                            List<ic_db.table_diary_list> Diary_Table_List = CoreDB.Query<ic_db.table_diary_list>("select * from diary_list where " +
                                                                                            "Diary_Insert_DateTime>=? or " +
                                                                                            "Diary_Last_Server_Sync_DateTime=?",
                                                                                            Last_Sync_DateTime, DateTime.MinValue);

                            // Diary rows are selected only by insert time or by the
                            // DateTime.MinValue never-synced marker; no update time is checked for
                            // them.
                            if (Diary_Table_List.Count > 0)
                            {
                                API_Content["Diary_List_From_DB"] = CoreCoding.SerializeToJson(Diary_Table_List);
                            }

                            // Get Try list
                            List<ic_db.table_try_list> Try_Table_List = CoreDB.Query<ic_db.table_try_list>("select * from try_list where " +
                                                                                            "Try_Insert_DateTime>=? or " +
                                                                                            "Try_Last_Update_DateTime>=? or " +
                                                                                            "Try_Last_Server_Sync_DateTime=?",
                                                                                            Last_Sync_DateTime, Last_Sync_DateTime, DateTime.MinValue);

                            // Try rows use the same three conditions as persons: insert time,
                            // update time, or never synced.
                            if (Try_Table_List.Count > 0)
                            {
                                API_Content["Try_List_From_DB"] = CoreCoding.SerializeToJson(Try_Table_List);
                            }

                        }

                        /*
                        * Start sync
                        */

                        Dictionary<string, object> Sync_Return = CoreUserSync.Start_To_Sync(API_Content, Send_User_Content_To_API);

                        /*
                         * Delete from Server API
                         */

                        // Delete Person
                        if (Sync_Return.ContainsKey("Person_List_Delete_ID_Return"))
                        {
                            // The server returns deleted ids as a list of ints, and each id is
                            // deleted locally. person_list is marked as changed even when the list
                            // is empty. Deletes run before the upserts below, so an id found in
                            // both lists ends up present.
                            List<int> List_All = CoreCoding.Convert<List<int>>(Sync_Return["Person_List_Delete_ID_Return"]);
                            for (int i = 0; i < List_All.Count; i++)
                            {
                                int List_Single_ID = List_All[i];
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data delete Person " + List_Single_ID.ToString(), false); }
                                CoreDB.Execute("delete from person_list where Person_ID=?", List_Single_ID);
                            }

                            if (!Sync_Tables.Contains("person_list"))
                            {
                                Sync_Tables.Add("person_list");
                            }

                        }


                        /*
                         * Update from API (Content created/changed on WebSite)
                        */

                        

                        // Update Person
                        if (Sync_Return.ContainsKey("Person_List_From_DB_Return"))
                        {

                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync contains Person_List_From_DB_Return", false); }
                            // Returned person rows are upserted one by one: a row is updated if
                            // its Person_ID already exists locally, and inserted otherwise.
                            List<table_person_list> List_All = CoreCoding.Convert<List<table_person_list>>(Sync_Return["Person_List_From_DB_Return"]);
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync has Person to create or update " + List_All.Count.ToString(), false); }

                            for (int i = 0; i < List_All.Count; i++)
                            {
                                table_person_list List_Single = List_All[i];
                                // An empty status defaults to "Active". Only the empty string
                                // matches; null does not.
                                if (List_Single.Person_Status_For_Server == "")
                                {
                                    List_Single.Person_Status_For_Server = "Active";
                                }
                                // An empty hash gets a new CoreMaster.SyncHash value, and the last
                                // sync time is set to DateTime.MinValue. That makes the row match
                                // the never-synced condition, so the next outgoing sync sends it
                                // back to the server.
                                if (List_Single.Person_Hash_For_Server == "")
                                {
                                    List_Single.Person_Hash_For_Server = CoreMaster.SyncHash();
                                    List_Single.Person_Last_Server_Sync_DateTime = DateTime.MinValue;
                                }

                                // Check if Entry allready exists
                                if (CoreDB.Query<ic_db.table_person_list>("SELECT * FROM person_list where Person_ID=?", List_Single.Person_ID).Count > 0)
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync update Person " + List_Single.Person_ID.ToString(), false); }
                                    CoreDB.Update(List_Single);
                                }
                                else
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync insert Person " + List_Single.Person_ID.ToString(), false); }
                                    // InsertOrReplace is used when no row with this id exists
                                    // locally.
                                    CoreDB.InsertOrReplace(List_Single);
                                }
                            }

                            if (!Sync_Tables.Contains("person_list"))
                            {
                                Sync_Tables.Add("person_list");
                            }
                        }




                        // Delete Diary
                        if (Sync_Return.ContainsKey("Diary_List_Delete_ID_Return"))
                        {
                            // Diary deletions follow the same rule as persons: deletes run before
                            // upserts, and the table is marked even when the list is empty.
                            List<int> List_All = CoreCoding.Convert<List<int>>(Sync_Return["Diary_List_Delete_ID_Return"]);
                            for (int i = 0; i < List_All.Count; i++)
                            {
                                int List_Single_ID = List_All[i];
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data delete Diary_List " + List_Single_ID.ToString(), false); }
                                CoreDB.Execute("delete from diary_list where Diary_ID=?", List_Single_ID);
                            }

                            if (!Sync_Tables.Contains("diary_list"))
                            {
                                Sync_Tables.Add("diary_list");
                            }

                        }

                        // Update Diary
                        if (Sync_Return.ContainsKey("Diary_List_From_DB_Return"))
                        {

                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync contains Diary_List_From_DB_Return", false); }
                            // Diary rows are upserted by Diary_ID as received. Unlike person rows,
                            // no status or hash defaults are filled in.
                            List<table_diary_list> List_All = CoreCoding.Convert<List<table_diary_list>>(Sync_Return["Diary_List_From_DB_Return"]);
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync has Diary_List to create or update " + List_All.Count.ToString(), false); }

                            for (int i = 0; i < List_All.Count; i++)
                            {
                                table_diary_list List_Single = List_All[i];
                                

                                // Check if Entry allready exists
                                if (CoreDB.Query<ic_db.table_diary_list>("SELECT * FROM diary_list where Diary_ID=?", List_Single.Diary_ID).Count > 0)
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync update Diary_List " + List_Single.Diary_ID.ToString(), false); }
                                    CoreDB.Update(List_Single);
                                }
                                else
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync insert Diary_List " + List_Single.Diary_ID.ToString(), false); }
                                    CoreDB.InsertOrReplace(List_Single);
                                }
                            }

                            if (!Sync_Tables.Contains("diary_list"))
                            {
                                Sync_Tables.Add("diary_list");
                            }
                        }



                        // Delete Try
                        if (Sync_Return.ContainsKey("Try_List_Delete_ID_Return"))
                        {
                            // Try deletions, by Try_ID, run before the try upserts.
                            List<int> List_All = CoreCoding.Convert<List<int>>(Sync_Return["Try_List_Delete_ID_Return"]);
                            for (int i = 0; i < List_All.Count; i++)
                            {
                                int List_Single_ID = List_All[i];
                                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data delete Try_List " + List_Single_ID.ToString(), false); }
                                CoreDB.Execute("delete from try_list where Try_ID=?", List_Single_ID);
                            }

                            if (!Sync_Tables.Contains("try_list"))
                            {
                                Sync_Tables.Add("try_list");
                            }

                        }

                        // Update Try
                        if (Sync_Return.ContainsKey("Try_List_From_DB_Return"))
                        {

                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync contains Try_List_From_DB_Return", false); }
                            // Try rows are upserted by Try_ID as received, with no defaults filled
                            // in.
                            List<table_try_list> List_All = CoreCoding.Convert<List<table_try_list>>(Sync_Return["Try_List_From_DB_Return"]);
                            if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync has Try_List to create or update " + List_All.Count.ToString(), false); }

                            for (int i = 0; i < List_All.Count; i++)
                            {
                                table_try_list List_Single = List_All[i];


                                // Check if Entry allready exists
                                if (CoreDB.Query<ic_db.table_try_list>("SELECT * FROM try_list where Try_ID=?", List_Single.Try_ID).Count > 0)
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync update Try_List " + List_Single.Try_ID.ToString(), false); }
                                    CoreDB.Update(List_Single);
                                }
                                else
                                {
                                    if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classUser_Manager Sync_User_Data sync insert Try_List " + List_Single.Try_ID.ToString(), false); }
                                    CoreDB.InsertOrReplace(List_Single);
                                }
                            }

                            if (!Sync_Tables.Contains("try_list"))
                            {
                                Sync_Tables.Add("try_list");
                            }
                        }

                        /*
                         * Refresh DB tables
                         */

                        if (Sync_Tables.Count > 0)
                        {
                            // Content_Updated receives the table names in the order they were
                            // first touched, for example ["person_list", "try_list"].
                            DependencyService.Get<IList_Data_Manager>().Content_Updated(Sync_Tables);

                            return true;
                        }

                    }
                    catch (Exception Ex)
                    {
                        // Database changes applied before the exception are kept. The method then
                        // falls through and returns false.
                        CoreExceptionHandler.SentryException(Ex);
                    }

                }

                return false;
            }


            public void User_Has_Login()
            {
              
            }

            public void User_Has_Logout()
            {
              
            }
        }
    }
}
