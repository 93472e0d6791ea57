using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    public partial class pageTry : ContentPage
    {
    }
}
