/*
 * Builds the page from compiled XAML, localizes its back-button title, binds it to the page model
 * from Pagemodel_Holder, brackets construction with Track calls and reports any setup exception.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreWSM.helper;

namespace GALLAVAN.ic_page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageFirst_Start : ContentPage
    {
        public pageFirst_Start()
        {
            CoreWSM.debug.CorePerformance.Track("pageFirst_Start", true);
            try
            {
                InitializeComponent();
                NavigationPage.SetBackButtonTitle(this, Translator.Instance["Back"]);
                BindingContext = ic_pagemodel.Pagemodel_Holder.Pagemodel_First_Start_Instance;
            }
            catch (System.Exception e) { CoreWSM.debug.CoreExceptionHandler.SentryException(e, true); }
            // This closing Track call sits outside the try, so it still runs after a setup
            // exception has been caught and reported.
            CoreWSM.debug.CorePerformance.Track("pageFirst_Start", false);
        }
    }
}
