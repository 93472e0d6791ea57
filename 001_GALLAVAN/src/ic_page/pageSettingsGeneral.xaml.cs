/*
 * Settings page with a back button whose language-change command opens a new language layer
 * through the core layer navigation, with bindings reading the shared project storage instance.
 */
using CoreWSM;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GALLAVAN.ic_page
{
    public partial class pageSettingsGeneral : ContentPage
    {
        public pageSettingsGeneral()
        {
            
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, true);

            // The string parameter is not used, and each tap opens a fresh layerLanguage_Change
            // instance.
            Language_Change.Command = new Command<string>(async (text) =>
            {
                CoreViewmodel.CoreLayerNavigation_Instance.Open(new CoreWSM.layer.layerLanguage_Change());

            });




            BindingContext = GALLAVAN.fenrotia.ProjectViewmodel.CoreRun_Storage_Project_Instance;
        }


    }
}
