/*
 * Sets up a Xamarin.Forms page with a back button, binds it to the page model from
 * Pagemodel_Holder, and hands any setup failure to the exception handler instead of throwing.
 */
using System;
using System.CodeDom.Compiler;
using GALLAVAN.ic_pagemodel;
using CoreWSM.debug;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


namespace GALLAVAN.ic_page {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageDiary_Entry : ContentPage {
        
        public pageDiary_Entry() {
            try {
                this.InitializeComponent();
                CoreLog.debug("pageDiary_Entry start", false);
                NavigationPage.SetHasBackButton(this, true);
                this.BindingContext = Pagemodel_Holder.Pagemodel_Diary_Entry_Instance;
            } catch(Exception e) {
                // Later steps are skipped after a failure; if InitializeComponent throws,
                // BindingContext is never set, but the page object is still created.
                CoreWSM.debug.CoreExceptionHandler.SentryException(e, true);
            }
        }
    }
}
