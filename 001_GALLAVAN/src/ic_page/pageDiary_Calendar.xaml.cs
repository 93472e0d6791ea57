/*
 * Calendar page for the diary: it binds itself to a shared page model from Pagemodel_Holder, and
 * when a row is tapped it loads that row into the diary entry page model, then navigates to
 * "menu_diary_entry".
 */
using System;
using CoreWSM;
using CoreWSM.debug;
using Plugin.LocalNotification;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_viewmodel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageDiary_Calendar : ContentPage
    {
        public pageDiary_Calendar()
        {
            CoreLog.debug("pageDiary_Calendar start");
            this.InitializeComponent();
            // The shared holder instance is used, so this page binds to the same page model state
            // as any other code using the holder.
            this.BindingContext = Pagemodel_Holder.Pagemodel_Diary_Calendar_Instance;
            CoreLog.debug("pageDiary_Calendar end");
        }

        
        private async void OnDiarySelected(object sender, EventArgs e)
        {
            CoreLog.debugJSON("pageDiary_Calendar OnDiarySelected", e);

            try
            {

                // A sender that is not a StackLayout throws InvalidCastException, which the catch
                // below handles.
                var stackLayout = (StackLayout)sender;
                var selectedViewModel = stackLayout.BindingContext as viewmodelDiary_List_Row;
                // Rows whose binding context is not a diary list row are ignored.
                if (selectedViewModel == null)
                {
                    return;
                }

                // The entry page model is filled before navigating, so the entry page opens
                // showing the selected row.
                Pagemodel_Holder.Pagemodel_Diary_Entry_Instance.Diary_Entry_Edit_Show(selectedViewModel);

                CoreMenu.Navigate_To("menu_diary_entry");
            }
            catch (Exception exception)
            {
                // Errors are reported here instead of escaping the async void handler.
                CoreExceptionHandler.SentryException(exception, true);
            }

        }

        private async void LabelOnClicked(object sender, System.EventArgs e)
        {
            CoreLog.debug("pageDiary_Calendar LabelOnClicked");
            CoreMenu.Navigate_To("menu_try");
        }

        void SelectedMonthChanged(object sender, EventArgs me)
        {
            var selected = (EasyCalendarControl.CalendarControl)sender;
        }


    }
}
