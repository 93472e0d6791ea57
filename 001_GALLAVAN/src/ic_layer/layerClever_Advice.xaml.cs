/*
 * A XAML-built layer page that closes itself through the shared layer navigation instance when its
 * tap handler runs.
 */
using CoreWSM;
using CoreWSM.helper;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_layer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class layerClever_Advice : LayerPage
    {
        public layerClever_Advice()
        {
            InitializeComponent();
        }

        void OnTapped(object sender, EventArgs e)
        {
            // Passes itself so that this layer is the one closed.
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
    }
}
