/*
 * Code-behind for the diary page. It binds the page to the shared diary pagemodel and adds entries
 * through that pagemodel's command when the toolbar item is clicked. A tapped row is opened for
 * editing by loading it into the entry pagemodel before navigating to the entry menu.
 */
using CoreWSM.debug;
using GALLAVAN.ic_viewmodel;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_page;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class pageDiary : ContentPage
    {
        public pageDiary()
        {
           CorePerformance.Track("pageDiary", true);
            InitializeComponent();
            BindingContext = Pagemodel_Holder.Pagemodel_Diary_Instance;
            CorePerformance.Track("pageDiary", false);
        }
        async void LabelOnClicked(object sender, EventArgs e)
        {
            CoreLog.debug("pageDiary LabelOnClicked", false);
            CoreWSM.CoreMenu.Navigate_To("menu_try", false);
        }

        void ToolbarItem_Clicked(object sender, EventArgs e)
        {

            Pagemodel_Holder.Pagemodel_Diary_Instance.Diary_Entry_Add_Command.Execute(null);
        }

        void Diary_Tapped(object sender, EventArgs e)
        {
            CoreLog.debugJSON("pageDiary Diary_Tapped", e, false);
            try
            {
                // A tapped Frame carries its row as binding context; any other context returns
                // silently, and a sender that is not a Frame throws into the catch.
                viewmodelDiary_List_Row element = ((Frame)sender).BindingContext as viewmodelDiary_List_Row;
                if (element == null) return;

                // Loading the row before navigating leaves the entry pagemodel holding it when the
                // entry menu opens.
                GALLAVAN.ic_pagemodel.Pagemodel_Holder.Pagemodel_Diary_Entry_Instance.Diary_Entry_Edit_Show(element);

                CoreWSM.CoreMenu.Navigate_To("menu_diary_entry", false);
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex,true);
            }            
        }
    }
}
