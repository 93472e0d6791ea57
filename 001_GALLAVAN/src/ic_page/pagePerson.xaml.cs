/*
 * Shows a person page bound to a shared page model and reacts to taps on person list rows. Tapping
 * a row hands that row's view model to the page model's edit display and then returns the scroll
 * view to the top. Exceptions from setup and from tap handling are reported through
 * CoreExceptionHandler.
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
    public partial class pagePerson : ContentPage
    {
        private ScrollView Content_Scroll;
        private Label Person_Picture_Label;
        public pagePerson()
        {
            try
            {
                InitializeComponent();

                CoreLog.debug("pagePerson start", false);

                NavigationPage.SetHasBackButton(this, true);

                // Uses the shared instance from Pagemodel_Holder, so every user of that instance
                // sees the same person state.
                BindingContext = Pagemodel_Holder.Pagemodel_Person_Instance;
            }
            catch (Exception e)
            {
                // Setup failures are reported here and do not escape the constructor.
                CoreExceptionHandler.SentryException(e, true);
            }
        }

        private async void OnPersonSelected(object sender, EventArgs e)
        {
            CoreLog.debugJSON("pagePerson OnPersonSelected", e, false);

            try
            {
                // A sender that is not a StackLayout throws an InvalidCastException, which the
                // catch below reports.
                if (((StackLayout)sender).BindingContext is viewmodelPerson_List_Row Person_List_Row)
                {
                    Pagemodel_Holder.Pagemodel_Person_Instance.Person_Edit_Show(Person_List_Row);

                    // Scrolls to the top without animation after the edit display is shown.
                    await Content_Scroll.ScrollToAsync(0, 0, false);
                }
            }
            catch (Exception x)
            {
                CoreExceptionHandler.SentryException(x, true);
            }
        }
    }
}
