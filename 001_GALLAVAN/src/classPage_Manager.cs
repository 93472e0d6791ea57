/*
 * Supplies the app's pages and side menu, and is registered as IPage_Manager through
 * DependencyService. Open_Project_Page maps a navigation name to a new page stored in
 * CoreMenu.Menu_Page_List, runs a screenshot helper for two names, and reports whether the name
 * was handled. Create_Menu builds the menu entries in display order and assigns them to
 * CoreViewmodel.CoreMenu_Instance.MenuList; Hide_All_Ads calls it again after a first purchase.
 * Check_Flyout_Default_Page picks the first-start page or the main page as the root page.
 * Lang_Changed_Before resets the page models and reloads the diary list. Most UI work is queued
 * with MainThread.BeginInvokeOnMainThread, so these methods return before it runs.
 */
using System;
using CoreWSM.config;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_page;
using Xamarin.Forms;
using CoreWSM.debug;
using CoreWSM.page;
using AiForms.Renderers;
using CoreWSM.helper;
using CoreWSM.viewmodel;
using CoreWSM.interfaces;
using Xamarin.Essentials;
using Plugin.LocalNotification;
using GALLAVAN.fenrotia;
using Xamarin.Forms.Xaml;
using CoreWSM;

[assembly: Xamarin.Forms.Dependency(typeof(GALLAVAN.ic_service.classPage_Manager))]
namespace GALLAVAN
{
    namespace ic_service
    {
        class classPage_Manager : IPage_Manager
        {

            /// <summary>
            /// Returns true for every name in the switch, including names that add no page, such as
            /// menu_home and the two screenshot names. get_nav starts as true and is only cleared
            /// by the default case, so a caught exception still returns true.
            /// </summary>
            public bool Open_Project_Page(string Page_Navigation_Name)
            {
                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classPage_Manager Open_Project_Page " + Page_Navigation_Name, false); }

                bool get_nav = true;

                try
                {
                    switch (Page_Navigation_Name)
                    {

                        case "menu_diary":
                            // Each call builds a new page instance and adds it under its
                            // navigation name.
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageDiary());
                            break;
                        case "menu_diary_entry":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageDiary_Entry());
                            break;
                        case "menu_diary_calendar":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageDiary_Calendar());
                            break;

                        case "menu_try":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageTry());
                            break;

                        case "menu_person":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pagePerson());
                            break;

                        case "menu_tips":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageTips());
                            break;

                        case "menu_settings":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageSettings());
                            break;
                        case "menu_notification":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageSettingsNotification());
                            break;
                        case "settingGeneral":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageSettingsGeneral());
                            break;
                        case "used_view":
                            CoreMenu.Menu_Page_List.Add(Page_Navigation_Name, new pageUsed_View());
                            break;

                        // These two names add no page. They run the Screenshot_Maker helpers and
                        // still count as handled.
                        case "menu_fake_stats":
                            ic_class.Screenshot_Maker.Fake_Stats();
                            break;

                        case "menu_screenshot_make_real":
                            ic_class.Screenshot_Maker.Do();
                            break;

                        // menu_home is recognised but adds nothing, so the result is true with no
                        // new entry.
                        case "menu_home":
                            break;


                        // Names not in the switch return false. This includes ids that Create_Menu
                        // builds, such as menu_user_login, menu_app_rating or menu_noads.
                        default:
                            get_nav = false;
                            break;
                    }

                } catch (Exception Ex)
                {
                    CoreExceptionHandler.SentryException(Ex);
                }

                return get_nav;
            }

            public void Create_Menu()
            {
                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classPage_Manager Create_Menu", false); }

                // The list is built and assigned inside the main-thread callback, so MenuList has
                // not changed yet when Create_Menu returns.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The home item is placed first in every menu built here.
                    Menu_List List_First = new Menu_List
                    {
                        new Menu_Item
                        {
                            Id = "menu_home",
                            Icon = "fas-home",
                            Title = Translator.Instance["Nav_Home"]
                        }
                    };

                    Menu_List Main_List = new Menu_List();
                    Main_List.AddRange(List_First);

                    // The login entry appears only when User_Login is exactly the empty string.
                    if (CoreRun.Get<string>("User_Login") == "")
                    {
                        Main_List.Add(new Menu_Item
                        {
                            Id = "menu_user_login",
                            Icon = "fas-user",
                            Title = Translator.Instance["Nav_User_Login"]
                        });
                    }

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_diary",
                        Icon = "fas-book",
                        Title = Translator.Instance["Nav_Diary"]
                    });

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_diary_calendar",
                        Icon = "fas-calendar-alt",
                        Title = Translator.Instance["Nav_Diary_Calendar"]
                    });

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_try",
                        Icon = "fas-smoking",
                        Title = Translator.Instance["Nav_Try"]
                    });

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_person",
                        Icon = "fas-user",
                        Title = Translator.Instance["Nav_Person"]
                    });

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_tips",
                        Icon = "fas-info-circle",
                        Title = Translator.Instance["Nav_Tips"]
                    });

                    Main_List.Add(new Menu_Item
                    {
                        Id = "menu_app_recommendations",
                        Icon = "fas-box-open",
                        Title = Translator.Instance["Nav_App_Recommendations"]
                    });

                    // The remove-ads entry, in red text, is added only while
                    // CrossCoreAds.HideToolbarAndMenu returns false.
                    if (!CrossCoreAds.HideToolbarAndMenu())
                    {
                        Main_List.Add(new Menu_Item
                        {
                            Id = "menu_noads",
                            Icon = "fas-ad",
                            Text_Color = "#c91d20",
                            Title = Translator.Instance["Remove_Ads"]
                        });
                    }

                   
                    // The first item of each later group sets Is_Line_Break. Here that is the
                    // settings item, and later the rating item.
                    Menu_List List_Second = new Menu_List
                    {
                        new Menu_Item
                        {
                            Id = "menu_settings",
                            Icon = "fas-cog",
                            Title = Translator.Instance["Nav_Settings"],
                            Is_Line_Break = true
                        }
                    };

                    
                    List_Second.Add(new Menu_Item
                    {
                        Id = "menu_notification",
                        Icon = "fas-bell",
                        Title = Translator.Instance["Nav_Settings_Notification"]
                    });

                    // The settings group is appended after the content items and the optional
                    // remove-ads entry.
                    Main_List.AddRange(List_Second);

                    Menu_List List_Three = new Menu_List
                    {
                        new Menu_Item
                        {
                            Id = "menu_app_rating",
                            Icon = "fas-thumbs-up",
                            Title = Translator.Instance["Nav_App_Rating"],
                            Is_Line_Break = true
                        }
                    };

                    List_Three.Add(new Menu_Item
                    {
                        Id = "menu_app_share",
                        Icon = "fas-share-alt",
                        Title = Translator.Instance["Nav_App_Recommentation"]
                    });

                    List_Three.Add(new Menu_Item
                    {
                        Id = "menu_website",
                        Icon = "fas-desktop",
                        Title = Translator.Instance["Nav_Website"]
                    });

                    List_Three.Add(new Menu_Item
                    {
                        Id = "menu_facebook",
                        Icon = "fab-facebook",
                        Title = Translator.Instance["Nav_Facebook"]
                    });

                    List_Three.Add(new Menu_Item
                    {
                        Id = "menu_contact",
                        Icon = "fas-envelope",
                        Title = Translator.Instance["Nav_Contact"]
                    });

                    List_Three.Add(new Menu_Item
                    {
                        Id = "menu_impress",
                        Icon = "fas-building",
                        Title = Translator.Instance["Nav_Impress"]
                    });

                    // The final order is: home, optional login, six content items, optional
                    // remove-ads, two settings items, six info items. A logged-out user who still
                    // sees ads gets 17 entries; a logged-in user with ads hidden gets 15.
                    Main_List.AddRange(List_Three);

                    // The whole list is replaced rather than edited, so each call rebuilds every
                    // entry with the current translations.
                    CoreViewmodel.CoreMenu_Instance.MenuList = Main_List;
                });

            }

            public void Hide_All_Ads(bool First_Purchased)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {

                    try
                    {
                        // The layout changes run only once the main page exists. The banner is
                        // removed, the grid is reset to a single star row so the content fills it,
                        // and the toolbar items are cleared.
                        if (pageMain.thisMain != null)
                        {
                            pageMain.Grid_Layout.Children.Remove(pageMain.Banner_Layout);
                            pageMain.Grid_Layout.RowDefinitions.Clear();
                            pageMain.Grid_Layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                            pageMain.thisMain.ToolbarItems.Clear();
                        }

                        // The menu is rebuilt only on the first purchase, so its remove-ads entry
                        // can be recomputed.
                        if (First_Purchased)
                        {
                            Create_Menu();
                        }

                        // The settings button is hidden only if the settings page has already set
                        // this static reference.
                        if (pageSettings.this_Settings_Remove_Ads_Button != null)
                        {
                            pageSettings.this_Settings_Remove_Ads_Button.IsVisible = false;
                        }
                    } catch (Exception Ex)
                    {
                        CoreExceptionHandler.SentryException(Ex);
                    }

                });
            }

            public void Check_Flyout_Default_Page(bool Reset_All_Content = false)
            {
                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classPage_Manager Check_Flyout_Default_Page "+ Reset_All_Content.ToString(), false); }

                try
                {
                    // Setup
                    if (CoreRun.Get<bool>("First_Setup_Finish") == false)
                    {
                        // The first-start page is created on the calling thread and wrapped in a
                        // NavigationPage. Only the assignment to MainPage is queued to the main
                        // thread.
                        NavigationPage First_Start_Page = new NavigationPage(new pageFirst_Start()) { Title = Translator.Instance["App_Name"] };
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage = First_Start_Page;
                        });
                    }
                    else
                    {
                        // The root page is built inside the queued callback. Exceptions raised
                        // there happen after this try block has exited, so its catch does not see
                        // them.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Application.Current.MainPage = new indexDefault(new pageMain());
                        });
                    }
                   

                }
                catch (Exception Ex)
                {
                    CoreExceptionHandler.SentryException(Ex);
                }

            }

            public void Lang_Changed_Before()
            {
                if (CoreDebug.Level >= DebugLevel.DEBUG) { CoreLog.debug("classPage_Manager Lang_Changed_Before", false); }

                try
                {
                    // Reset_All runs before the global page model reloads its diary list. If
                    // Reset_All throws, the reload is skipped and the exception is reported.
                    Pagemodel_Holder.Reset_All();
                    Pagemodel_Holder.Pagemodel_Global_Instance.Refresh_Diary_List();

                }
                catch (Exception Ex)
                {
                    CoreExceptionHandler.SentryException(Ex);
                }

            }
        }
    }
}
