/*
 * A popup layer that closes itself on a tap or a button click. When the clicked button is the one
 * named Try_Cancel, it first asks the shared Try pagemodel to cancel. The click handler logs the
 * button's Id before and after it acts.
 */
using System;
using GALLAVAN.ic_viewmodel;
using GALLAVAN.ic_pagemodel;
using CoreWSM;
using CoreWSM.helper;
using CoreWSM.debug;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Plugin.LocalNotification;
using System.Runtime.CompilerServices;

namespace GALLAVAN.ic_layer
{
    public class Picture_For_Area_Types
    {
        public Picture_For_Area_Types() { }
        public static string Person = "PS";
    }

    public partial class layerTry_Cancel : LayerPage
    {
        GALLAVAN.ic_viewmodel.viewmodelTry_List_Row Try_List_Row_Data = null;

        public layerTry_Cancel()
        {
            InitializeComponent();

        }

        private void OnTapped(object sender, EventArgs e)
        {
            // A tap only dismisses the layer and never cancels.
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }

        async void ButtonWithBusyIndicator_Clicked(System.Object sender, System.EventArgs e)
        {
            // A sender that is not a ButtonWithBusyIndicator makes button null and the log line
            // throws.
            ButtonWithBusyIndicator button = sender as ButtonWithBusyIndicator;

            CoreLog.debug("layerTry_Cancel ButtonWithBusyIndicator_Clicked start " + button.Id.ToString(), false);

            // This is a reference comparison with the XAML element, so any other
            // ButtonWithBusyIndicator skips the cancel and only closes.
            if (sender == Try_Cancel)
            {
                ic_pagemodel.Pagemodel_Holder.Pagemodel_Try_Instance.Try_Cancel();
            }

            // The layer closes after any click, whether or not the cancel ran.
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
            CoreLog.debug("layerTry_Cancel ButtonWithBusyIndicator_Clicked end " + button.Id.ToString(), false);
        }

    }
}
