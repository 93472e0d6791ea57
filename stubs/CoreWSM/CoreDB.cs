// Stand-in for the framework CoreWSM: the sqlite database (sqlite-net) with the app's tables and lifecycle hooks.
using System;
using System.Collections.Generic;
using System.IO;
using CoreWSM.debug;
using CoreWSM.interfaces;
using SQLite;
using Xamarin.Forms;

namespace CoreWSM
{
    public static class CoreDB
    {
        public static bool DB_Connection_Run_In_Task;
        public static string DB_Name = "core.db3";
        public static int DB_Version_Now = 1;
        public static Dictionary<string, Type> App_Databases = new Dictionary<string, Type>();
        public static List<string> App_Databases_Prefilled = new List<string>();
        public static CoreDB_State CoreDB_Property { get; } = new CoreDB_State();

        static SQLiteConnection Connection;
        static readonly object Lock = new object();

        /// <summary>
        /// Opens the database in the data folder. A version below DB_Version_Now creates the
        /// missing tables and columns between the two migrate hooks; then DB_Is_Startet runs.
        /// </summary>
        public static void Initialize()
        {
            IDB_Manager Manager = DependencyService.Get<IDB_Manager>();
            lock (Lock)
            {
                Connection?.Close();
                string Path_DB = Path.Combine(CoreRun.Data_Folder, DB_Name);
                bool Is_New = !File.Exists(Path_DB);
                Connection = new SQLiteConnection(Path_DB, true);
                int Version = Connection.ExecuteScalar<int>("PRAGMA user_version");
                if (Version < DB_Version_Now)
                {
                    if (!Is_New) Manager?.Migrate_DB_Check_Before_Renew();
                    foreach (Type Table in App_Databases.Values) Connection.CreateTable(Table);
                    Connection.Execute("PRAGMA user_version = " + DB_Version_Now);
                    if (!Is_New) Manager?.Migrate_DB_Check_After_Renew();
                }
                if (Is_New) Manager?.Fill_Empty_DB_By_User();
                CoreDB_Property.DB_Is_Perfect = true;
            }
            CoreLog.debug("CoreDB Initialize " + DB_Name + " version " + DB_Version_Now);
            Manager?.DB_Is_Startet();
        }

        static TResult Run<TResult>(Func<SQLiteConnection, TResult> Work)
        {
            lock (Lock)
            {
                if (Connection == null) throw new InvalidOperationException("CoreDB is not initialized");
                return Work(Connection);
            }
        }

        public static List<T> Query<T>(string Sql, params object[] Args) where T : new() => Run(c => c.Query<T>(Sql, Args));
        public static int Execute(string Sql, params object[] Args) => Run(c => c.Execute(Sql, Args));
        public static int Insert(object Row) => Run(c => c.Insert(Row));
        public static int Update(object Row) => Run(c => c.Update(Row));
        public static int InsertOrReplace(object Row) => Run(c => c.InsertOrReplace(Row));
        public static int Delete(object Row) => Run(c => c.Delete(Row));
        public static string Escape(string Text) => (Text ?? "").Replace("'", "''");

        /// <summary>The first-run layer after a database repair; a healthy database shows none.</summary>
        public static void Layer_Show_Initial() { if (!CoreDB_Property.DB_Is_Perfect) CoreLog.debug("CoreDB Layer_Show_Initial: database not perfect", true); }
    }

    public class CoreDB_State
    {
        public bool DB_Is_Perfect { get; set; }
    }
}
