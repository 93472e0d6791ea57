/*
 * Sets up the settings page, exposes its remove-ads button, hides it when the ads helper says so,
 * and binds a page-change click handler.
 */
using System;
using Xamarin.Forms;

using i18n = CoreWSM.helper.Translator;

namespace GALLAVAN.ic_page
{
    public partial class pageSettings : ContentPage
    {
        #region "=Local Variables="

        /// <summary>
        /// Each new page overwrites this, so it holds the latest page's button.
        /// </summary>
        public static AiForms.Renderers.ButtonCell this_Settings_Remove_Ads_Button;

        #endregion "=Local Variables="

        #region "=Constructor="

        public pageSettings()
        {
            try
            {
                InitializeComponent();

                // Must follow InitializeComponent, which creates Remove_Ads_Button.
                this_Settings_Remove_Ads_Button = Remove_Ads_Button;
                if (CoreWSM.CrossCoreAds.HideToolbarAndMenu())
                {
                    Remove_Ads_Button.IsVisible = false;
                }

                BindingContext = new ic_event.onClickPageChange();
            }
            catch (Exception ex)
            {
                // Setup errors are reported rather than thrown, so the page may be left half
                // built.
                CoreWSM.debug.CoreExceptionHandler.SentryException(ex, true);
            }
        }

        #endregion "=Constructor="
    }
}
