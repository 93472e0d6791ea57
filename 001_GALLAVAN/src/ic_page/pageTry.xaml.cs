using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreWSM.debug;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_viewmodel;


namespace GALLAVAN.ic_page
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class pageTry : ContentPage
  {
    public pageTry()
    {
      try
      {
        InitializeComponent();
        CoreWSM.debug.CoreLog.debug("pageTry start", false);

        NavigationPage.SetHasBackButton(this, true);

        this.BindingContext = GALLAVAN.ic_pagemodel.Pagemodel_Holder.Pagemodel_Try_Instance;
      }
      catch (Exception ex)
      {
        CoreExceptionHandler.SentryException(ex, true);
      }
    }

    private async void OnTrySelected(object sender, EventArgs e)
    {
      CoreLog.debugJSON("pageTry OnTrySelected", e, false);
      try
      {
        // The cast assumes the tap handler is attached to a StackLayout row; any other sender
        // throws and is reported.
        // Rows whose binding context is not a viewmodelTry_List_Row are ignored, so a tap on an
        // unexpected row does nothing.
        if (!(((StackLayout)sender).BindingContext is viewmodelTry_List_Row viewmodelTry_List_Row_Data))
          return;

        if (viewmodelTry_List_Row_Data.Try_Status == "Active")
        {
          Pagemodel_Holder.Pagemodel_Try_Instance.Try_Edit_Show(viewmodelTry_List_Row_Data);

          // Scrolling to the top brings the edit form into view.
          await Content_Scroll.ScrollToAsync(0, 0, false);
        }
        else
        {
          // The delete runs on a worker thread and is not awaited, so an exception inside it is
          // not caught by the handler below.
          _ = Task.Run(() =>
           {
             Pagemodel_Holder.Pagemodel_Try_Instance.Try_List_Row_Data = viewmodelTry_List_Row_Data;
             Pagemodel_Holder.Pagemodel_Try_Instance.Try_Delete_Do_Command.Execute(null);
           });
        }
      }
      catch (Exception ex)
      {
        CoreExceptionHandler.SentryException(ex, true);
      }
    }
  }
}
