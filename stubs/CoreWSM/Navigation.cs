// Stand-in for the framework CoreWSM: the page shell with its side menu, navigation, layers and dialogs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CoreWSM.config;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using CoreWSM.page;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CoreWSM
{
    /// <summary>The framework's shared view models.</summary>
    public static class CoreViewmodel
    {
        public static CoreRun_Property CoreRun_Property_Instance { get; } = new CoreRun_Property();
        public static CoreLayerNavigation CoreLayerNavigation_Instance { get; } = new CoreLayerNavigation();
        public static CoreMenu_Viewmodel CoreMenu_Instance { get; } = new CoreMenu_Viewmodel();
        public static CoreNavigation CoreNavigation_Instance { get; } = new CoreNavigation();
    }

    /// <summary>The open layers, topmost last.</summary>
    public class CoreLayerNavigation
    {
        public List<LayerPage> Open_Layers { get; } = new List<LayerPage>();
        public event EventHandler Changed;

        public void Open(LayerPage Layer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (Layer.Content == null) Layer.Content = Layer.ContentToPrepare;
                Layer.Parent = Application.Current;
                Open_Layers.Add(Layer);
                Changed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Close(LayerPage Layer)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (Open_Layers.Remove(Layer)) Changed?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    public class CoreMenu_Viewmodel : INotifyPropertyChanged
    {
        Menu_List menuList = new Menu_List();
        public event PropertyChangedEventHandler PropertyChanged;

        public Menu_List MenuList
        {
            get => menuList;
            set { menuList = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MenuList))); }
        }
    }

    /// <summary>The page stack of the main page's detail (or of the first-start page).</summary>
    public class CoreNavigation
    {
        /// <summary>The shell's detail page (or the main page itself when there is no shell).</summary>
        public static Page Shown_Page
        {
            get
            {
                Page main = Application.Current?.MainPage;
                return main is FlyoutPage flyout ? flyout.Detail : main;
            }
        }

        public static INavigation Current => Shown_Page?.Navigation;

        /// <summary>Goes back from the current page.</summary>
        public void Remove_Last()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try { if (Current?.NavigationStack.Count > 1) await Current.PopAsync(); }
                catch (Exception ex) { CoreExceptionHandler.SentryException(ex); }
            });
        }
    }

    public static class CoreMenu
    {
        /// <summary>The pages the app registered, by navigation name.</summary>
        public static IDictionary<string, Page> Menu_Page_List { get; } = new Dictionary<string, Page>();

        /// <summary>
        /// Shows the page of a menu id: a registered page, else the one the app's
        /// IPage_Manager.Open_Project_Page registers, else the framework's own action.
        /// </summary>
        public static bool Navigate_To(string Menu_Id, bool Hide_Flyout = true)
        {
            CoreLog.debug("CoreMenu Navigate_To " + Menu_Id);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (Hide_Flyout && Application.Current.MainPage is FlyoutPage flyout) flyout.IsPresented = false;
                    bool handled = Menu_Page_List.ContainsKey(Menu_Id) || DependencyService.Get<IPage_Manager>().Open_Project_Page(Menu_Id);
                    INavigation navigation = CoreNavigation.Current;
                    if (Menu_Id == "menu_home") { await navigation.PopToRootAsync(); return; }
                    if (Menu_Page_List.TryGetValue(Menu_Id, out Page page))
                    {
                        if (navigation.NavigationStack.Contains(page))
                            while (navigation.NavigationStack.Last() != page) await navigation.PopAsync();
                        else
                            await navigation.PushAsync(page);
                        return;
                    }
                    if (!handled) await Core_Action(Menu_Id);
                }
                catch (Exception ex) { CoreExceptionHandler.SentryException(ex); }
            });
            return true;
        }

        /// <summary>The menu ids the framework handles itself.</summary>
        static async Task Core_Action(string Menu_Id)
        {
            switch (Menu_Id)
            {
                case "menu_website": await Launcher.OpenAsync(CoreConfig.Project_Url); break;
                case "menu_impress": await Launcher.OpenAsync(CoreConfig.Project_Impress_Url); break;
                case "menu_contact": await Launcher.OpenAsync("mailto:" + CoreConfig.Project_Contact_Mail); break;
                case "menu_app_rating": await Launcher.OpenAsync("market://details?id=" + CoreConfig.Play_Store_Name); break;
                case "menu_app_share": await Share.RequestAsync("https://play.google.com/store/apps/details?id=" + CoreConfig.Play_Store_Name, Translator.Instance["App_Name"]); break;
                case "menu_noads": await CoreBilling.Purchase_No_Ads(); break;
                case "menu_restore_noads": await CoreBilling.Restore_No_Ads(); break;
                case "menu_user_login":
                case "settingAccount": CoreViewmodel.CoreLayerNavigation_Instance.Open(new layer.layerUser_Login_Form()); break;
                case "settingAboutus": CoreAlert.Dialog(Translator.Instance["App_Name"], Translator.Instance["App_Name"] + " " + CoreConfig.APP_Version); break;
                default: Console.WriteLine("not available here: " + Menu_Id); break;
            }
        }
    }

    public static class CoreAlert
    {
        public static void Dialog(string Message) => Dialog(Translator.Instance["App_Name"], Message);

        public static void Dialog(string Title, string Message)
        {
            MainThread.BeginInvokeOnMainThread(async () => await CoreNavigation.Shown_Page.DisplayAlert(Title, Message, Translator.Instance["Close"]));
        }

        /// <summary>Asks Message; the Yes button runs Command_Yes.</summary>
        public static void Question(string Title, string Message, string Yes_Text, string No_Text, ICommand Command_Yes)
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                if (await CoreNavigation.Shown_Page.DisplayAlert(Title, Message, Yes_Text, No_Text)) Command_Yes?.Execute(null);
            });
        }
    }
}

namespace CoreWSM.page
{
    public class Menu_Item
    {
        public string Id { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Text_Color { get; set; } = "#333333";
        public bool Is_Line_Break { get; set; }
    }

    public class Menu_List : List<Menu_Item> { }

    /// <summary>The app's shell: the side menu (CoreMenu_Instance.MenuList) beside the given page.</summary>
    public class indexDefault : FlyoutPage
    {
        readonly StackLayout Menu_Layout = new StackLayout();

        public indexDefault(Page Detail_Page)
        {
            Flyout = new ContentPage { Title = Translator.Instance["App_Name"], Content = new ScrollView { Content = Menu_Layout } };
            Detail = new NavigationPage(Detail_Page);
            Show_Menu();
            CoreViewmodel.CoreMenu_Instance.PropertyChanged += (s, e) => MainThread.BeginInvokeOnMainThread(Show_Menu);
        }

        void Show_Menu()
        {
            Menu_Layout.Children.Clear();
            foreach (Menu_Item item in CoreViewmodel.CoreMenu_Instance.MenuList)
            {
                if (item.Is_Line_Break) Menu_Layout.Children.Add(new BoxView { HeightRequest = 1, Color = Color.Gray });
                var label = new Label { Text = item.Title, TextColor = Color.FromHex(item.Text_Color), FontSize = 18, Padding = new Thickness(10) };
                string id = item.Id;
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => CoreMenu.Navigate_To(id)) });
                Menu_Layout.Children.Add(label);
            }
        }
    }
}
