using System;
using System.Windows.Input;
using CoreWSM.debug;
using Xamarin.Forms;

namespace GALLAVAN.ic_event
{
    /// <summary>
    /// Binding context of the settings cells: OnClickPageChange opens the navigation name given
    /// as the cell's parameter.
    /// </summary>
    public class onClickPageChange
    {
        public ICommand OnClickPageChange { get; } = new Command<string>((Page_Navigation_Name) =>
        {
            CoreLog.debug("onClickPageChange " + Page_Navigation_Name, false);
            try
            {
                CoreWSM.CoreMenu.Navigate_To(Page_Navigation_Name);
            }
            catch (Exception ex)
            {
                CoreExceptionHandler.SentryException(ex, true);
            }
        });
    }
}
