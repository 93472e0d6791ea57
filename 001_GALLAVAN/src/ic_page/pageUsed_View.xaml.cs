/*
 * Builds this page from its compiled XAML, hides the navigation back button and binds it to the
 * main page model from Pagemodel_Holder, reporting any failure to CoreExceptionHandler.
 */
using CoreWSM.debug;
using Forms9Patch;
using GALLAVAN.ic_pagemodel;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageUsed_View : ContentPage
    {
        public pageUsed_View()
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetHasBackButton(this, false);
                BindingContext = Pagemodel_Holder.Pagemodel_Main_Instance;
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so the constructor still returns, possibly with a
                // partly initialised page.
                CoreExceptionHandler.SentryException(e, true);
            }
        }
    }
}
