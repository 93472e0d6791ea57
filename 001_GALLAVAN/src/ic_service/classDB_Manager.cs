/*
 * Implements IDB_Manager and registers itself with Xamarin.Forms' DependencyService as the app's
 * set of database hooks. Four of the six hooks only write a debug log line.
 * Migrate_DB_Check_After_Renew fills NULL columns in try_list, person_list and diary_list with
 * defaults that the view models compare against. DB_Is_Startet rebuilds the global person, try and
 * diary lists, then runs the notification check and sync initialisation. Both working hooks report
 * exceptions to the Sentry handler instead of throwing them.
 */
using CoreWSM.interfaces;
using Plugin.LocalNotification;
using GALLAVAN.ic_db;
using GALLAVAN.ic_pagemodel;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(GALLAVAN.ic_service.classDB_Manager))]
namespace GALLAVAN.ic_service
{
    class classDB_Manager : CoreWSM.interfaces.IDB_Manager
    {
        public void Migrate_DB_Check_Before_Renew()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager Migrate_DB_Check_Before_Renew", false);
        }

        public void Migrate_DB_Check_After_Renew()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager Migrate_DB_Check_After_Renew", false);
            try
            {
                // viewmodelTry_List_Row treats any Try_Status other than exactly "Active" as
                // canceled, so a row left NULL would read as canceled; this gives such rows
                // "Active".
                CoreWSM.CoreDB.Execute("update try_list set Try_Status=? where Try_Status IS NULL", new object[] { "Active"});

                // viewmodelPerson_List_Row maps "d", like any value other than "w" or "m", to the
                // Divers label.
                CoreWSM.CoreDB.Execute("update person_list set Person_Sex=? where Person_Sex IS NULL", new object[] { "d" });
                CoreWSM.CoreDB.Execute("update person_list set Person_Picture_Local=? where Person_Picture_Local IS NULL", new object[] { "" });


                // Rows with no sync time get DateTime.MinValue, which compares earlier than any
                // real timestamp.
                CoreWSM.CoreDB.Execute("update diary_list set Diary_Last_Server_Sync_DateTime=? where Diary_Last_Server_Sync_DateTime IS NULL", new object[] { DateTime.MinValue });

                CoreWSM.CoreDB.Execute("update try_list set Try_Last_Server_Sync_DateTime=? where Try_Last_Server_Sync_DateTime IS NULL", new object[] { DateTime.MinValue });
            }
            catch (Exception ex)
            {
                // All updates share one try block, so a failing statement skips the updates after
                // it; the error is reported and not rethrown.
                CoreWSM.debug.CoreExceptionHandler.SentryException(ex, true);
            }
        }

        public void Fill_Empty_DB_By_User()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager Fill_Empty_DB_By_User", false);
        }

        public void Fill_Empty_DB_Force()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager Fill_Empty_DB_Force", false);
        }

        public void DB_Is_Hardcopy()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager DB_Is_Hardcopy", false);
        }

        public void DB_Is_Startet()
        {
            CoreWSM.debug.CoreLog.debug("CoreDB IDB_Manager DB_Is_Startet", false);
            try
            {
                // Persons are refreshed before tries because viewmodelTry_List_Row copies its
                // person fields from Person_List_OC when it is constructed.
                Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Person_List();
                Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Try_List();
                Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Diary_List();
                CoreWSM.CoreNotification_Center.Check();
                CoreWSM.CoreUserSync.Check_Sync_Init();
            }
            catch (Exception ex)
            {
                CoreWSM.debug.CoreExceptionHandler.SentryException(ex, true);
            }
        }
    }
}
