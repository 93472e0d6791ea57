/*
 * Shows the global page model's try rows as a list in a layer. Tapping a row stores it as the
 * global current try and closes the layer. The other tap handler only closes the layer.
 */
using CoreWSM;
using CoreWSM.debug;
using CoreWSM.helper;
using GALLAVAN.ic_pagemodel;
using GALLAVAN.ic_viewmodel;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_layer {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class layerTry_Change : LayerPage {
        public layerTry_Change() {
            CoreLog.debug("layerTry_Change start", false);
            try {
                InitializeComponent();
                BindableLayout.SetItemsSource(Try_List,Pagemodel_Holder.Pagemodel_Global_Instance.Try_List_OC);
            }
            catch (Exception e) {
                // Setup errors are reported instead of rethrown, so the page is still built,
                // possibly without its list source.
                CoreExceptionHandler.SentryException(e, true);
            }
        }
        private async void OnTrySelected(object sender, EventArgs e) {
            viewmodelTry_List_Row t = (sender as StackLayout).BindingContext as viewmodelTry_List_Row;
            // A binding context that is not a try row leaves both the selection and the layer
            // unchanged.
            if (t == null) { return; }
            Pagemodel_Holder.Pagemodel_Global_Instance.Try_Now = t;
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
        private void OnTapped(object sender, EventArgs e) {
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
    }
}
