/*
 * Reacts to a list of changed table names. When Sync_Change is set and the run value User_ID is
 * above 0, it first calls IUser_Manager.Sync_User_Data through DependencyService. It then
 * refreshes the global page model list that belongs to each name. Any exception goes to the Sentry
 * handler.
 */
using CoreWSM.interfaces;
using GALLAVAN.ic_pagemodel;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(GALLAVAN.ic_service.classList_Data_Manager))]
namespace GALLAVAN.ic_service
{
    class classList_Data_Manager : IList_Data_Manager
    {
        public void Content_Updated(List<string> What_Has_Changed_List, Boolean Sync_Change = true)
        {
            Boolean Server_Update_OK = true;
            try {

                if (What_Has_Changed_List.Count > 0)
                {
                    // With Sync_Change false, or User_ID 0 or less, Server_Update_OK stays true
                    // and the refreshes run without a sync.
                    if ((Sync_Change) && (CoreWSM.CoreRun.Get<int>("User_ID") > 0))
                    {
                        // The refreshes below run only when CoreValue.InvertBool of the sync
                        // result is true.
                        Server_Update_OK = CoreWSM.CoreValue.InvertBool(DependencyService.Get<IUser_Manager>().Sync_User_Data());
                    }
                    if (Server_Update_OK)
                    {
                        foreach (string e in What_Has_Changed_List)
                        {
                            // Names are matched exactly; unknown names are ignored, and a repeated
                            // name refreshes its list again.
                            switch (e)
                            {
                                case "diary_list":
                                    Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Diary_List();
                                    break;
                                case "person_list":
                                    // Try rows copy person fields at construction, so a person
                                    // change also rebuilds the tries, after the persons.
                                    Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Person_List();
                                    Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Try_List();
                                    break;
                                case "try_list":
                                    Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Try_List();
                                    break;
                                case "diary_stat_list":
                                    // The returned value is discarded, so nothing here waits for
                                    // this refresh.
                                    _ = Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Diary_Stat_List();
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreWSM.debug.CoreExceptionHandler.SentryException(ex, true);
            }
        }
    }
}
