// Stand-in for the framework CoreWSM: the interfaces the app's ic_service managers implement.
using System;
using System.Collections.Generic;
using CoreWSM.viewmodel;

namespace CoreWSM.interfaces
{
    public interface IPage_Manager
    {
        bool Open_Project_Page(string Page_Navigation_Name);
        void Create_Menu();
        void Hide_All_Ads(bool First_Purchased);
        void Check_Flyout_Default_Page(bool Reset_All_Content = false);
        void Lang_Changed_Before();
    }

    public interface IUser_Manager
    {
        bool Sync_User_Data(bool Send_User_Content_To_API = true);
        void User_Has_Login();
        void User_Has_Logout();
    }

    public interface IDB_Manager
    {
        void Migrate_DB_Check_Before_Renew();
        void Migrate_DB_Check_After_Renew();
        void Fill_Empty_DB_By_User();
        void Fill_Empty_DB_Force();
        void DB_Is_Hardcopy();
        void DB_Is_Startet();
    }

    public interface IList_Data_Manager
    {
        void Content_Updated(List<string> What_Has_Changed_List, Boolean Sync_Change = true);
    }

    public interface INotification_Manager
    {
        void Check_All_Notification();
        void Create_Type_Notification(string Notification_Type_In, viewmodelCoreNotification_Interval CoreNotification_Interval_In);
    }
}
