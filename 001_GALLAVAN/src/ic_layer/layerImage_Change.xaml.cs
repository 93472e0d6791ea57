/*
 * Sets up a layer page on the shared Pagemodel_Image_Change_Instance. The constructor stores this
 * page, the area string and a visible image button on that pagemodel, then binds to it. A tap
 * closes the layer.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreWSM.debug;
using GALLAVAN.ic_pagemodel;
using CoreWSM.helper;
namespace GALLAVAN.ic_layer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class layerImage_Change : LayerPage
    {
        public layerImage_Change(String Picture_For_Area_In)
        {
            CoreLog.debug("layerImage_Change " + Picture_For_Area_In + " start", false);
            try
            {
                InitializeComponent();
                
                // Pagemodel_Holder holds one shared instance, so these writes replace whatever an
                // earlier layer stored there.
                Pagemodel_Holder.Pagemodel_Image_Change_Instance.Page_For_Picture = this;
                Pagemodel_Holder.Pagemodel_Image_Change_Instance.Picture_For_Area = Picture_For_Area_In;
                Pagemodel_Holder.Pagemodel_Image_Change_Instance.Image_Button_Visible = true;
                BindingContext = Pagemodel_Holder.Pagemodel_Image_Change_Instance;
            }
            catch (Exception e)
            {
                // Setup errors are sent to Sentry and not rethrown, so the page can still be
                // created without its binding.
                CoreExceptionHandler.SentryException(e, true);
            }
        }



        void OnTapped(object sender, EventArgs e)
        {
            // Closing goes through the core layer navigation, passing this page as the layer to
            // remove.
            CoreWSM.CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
    }
}
