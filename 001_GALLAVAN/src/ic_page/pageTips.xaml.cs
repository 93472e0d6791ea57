/*
 * Builds the tips page and binds it to the page model held by Pagemodel_Holder; tapping a tip card
 * scrolls the page back to the top, and errors in setup or the tap handler are passed to
 * CoreExceptionHandler.SentryException instead of being thrown.
 */
using CoreWSM.debug;

using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_viewmodel;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageTips : ContentPage
    {
        public pageTips()
        {
            try
            {
                InitializeComponent();

                CoreLog.debug("pageTips start", false);

                NavigationPage.SetHasBackButton(this, true);

                BindingContext = Pagemodel_Holder.Pagemodel_Tips_Instance;

            }
            catch (Exception ex) { CoreExceptionHandler.SentryException(ex, true); }
        }

        /// <summary>
        /// The handler is async void, so the try block is what keeps a failed scroll from escaping.
        /// </summary>
        async private void OnPersonSelected(object sender, EventArgs e)
        {
            CoreLog.debugJSON("pageTips OnPersonSelected", e, false);
            try
            {
                // The handler is wired only to the template's Frame, so the cast holds; a card
                // whose context is not a tip row is ignored.
                var viewmodel = ((Frame)sender).BindingContext as viewmodelTip_List_Row;
                if (viewmodel == null) return;

                // Jumps to the top without animation.
                await Content_Scroll.ScrollToAsync(0, 0, false);
            }
            catch (Exception ex) { CoreExceptionHandler.SentryException(ex, true); }
        }
    }
}
