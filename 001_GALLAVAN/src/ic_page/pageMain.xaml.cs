/*
 * Main page of the app: the constructor builds the XAML layout, exposes the page, its grid and its
 * banner area through static fields, and binds to the shared main page model. Depending on the ads
 * settings it hides ads, clears the toolbar, or posts a banner build to the main thread.
 * OnAppearing sets up the layer manager and runs the model's check, while OnDisappearing stops the
 * model's ticker.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageMain : ContentPage
    {
        /// <summary>
        /// Set in the constructor, so these statics refer to the most recently built page and stay
        /// null until one exists.
        /// </summary>
        public static pageMain thisMain;
        public static Grid Grid_Layout;
        public static StackLayout Banner_Layout;
        public pageMain()
        {
            CoreWSM.debug.CorePerformance.Track("pageMain", true);
            try
            {
                InitializeComponent();
                // Sets the back-button text for pages pushed on top of this one, using the
                // translated "Back" entry.
                NavigationPage.SetBackButtonTitle(this, CoreWSM.helper.Translator.Instance["Back"]);
                thisMain = this;

                Grid_Layout = Main_Grid;
                Banner_Layout = AdBannerLayout;

                if (CoreWSM.CrossCoreAds.HideAds())
                {
                    DependencyService.Get<CoreWSM.interfaces.IPage_Manager>().Hide_All_Ads(false);
                }

                if (CoreWSM.CrossCoreAds.HideToolbarAndMenu())
                {
                    // Removes every toolbar item declared for this page.
                    thisMain.ToolbarItems.Clear();
                }
                
                if (!CoreWSM.CrossCoreAds.HideAds())
                {
                    // The banner is built on the main thread, as views must be, but posted so the
                    // constructor returns without waiting for it; its timing span opens and closes
                    // there rather than in the constructor's.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CoreWSM.debug.CorePerformance.Track("pageMain Ads Banner Background", true);
                        CoreWSM.AdsBanner Ads_Interface = new CoreWSM.AdsBanner();
                        Ads_Interface.VerticalOptions = LayoutOptions.StartAndExpand;
                        Ads_Interface.HeightRequest = 75;
                        Ads_Interface.BackgroundColor = Color.Transparent;
                        AdBannerLayout.Children.Add(Ads_Interface);
                        CoreWSM.debug.CorePerformance.Track("pageMain Ads Banner Background", false);
                    });
                }

                // All instances bind to the same holder model, which OnAppearing and
                // OnDisappearing also drive.
                BindingContext = ic_pagemodel.Pagemodel_Holder.Pagemodel_Main_Instance;
            }
            catch (Exception e)
            {
                // Setup errors are reported and swallowed, so the page can still be returned
                // partly initialised.
                CoreWSM.debug.CoreExceptionHandler.SentryException(e, true);
            }
            // Closes the timing span opened at the start, whether or not setup threw.
            CoreWSM.debug.CorePerformance.Track("pageMain", false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            CoreWSM.manager.CoreLayer_Manager manager = new CoreWSM.manager.CoreLayer_Manager
            {
                Layer_Rating_Show = true,
                Layer_User_Reg_Show = true,
                Layer_Facebook_Show = true,
                Layer_App_Recommendations_Show = true,
                Layer_No_Ads_Show = true,
                Layer_Interstitial_Show = true
            };
            // Init runs after the initializer has set every layer flag to true.
            manager.Init();

            // Paired with Stop_Ticker in OnDisappearing.
            ic_pagemodel.Pagemodel_Holder.Pagemodel_Main_Instance.Try_Check();

            if (!CoreWSM.CoreDB.CoreDB_Property.DB_Is_Perfect)
            {
                CoreWSM.CoreDB.Layer_Show_Initial();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ic_pagemodel.Pagemodel_Holder.Pagemodel_Main_Instance.Stop_Ticker();
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The purchase task is started but not awaited, so the handler returns at once.
            Task<bool> purchase_task = CoreWSM.CoreBilling.Purchase_No_Ads();
            CoreWSM.debug.CoreLog.debug("Purchase_No_Ads_State " + purchase_task, false);
        }
    }
}
