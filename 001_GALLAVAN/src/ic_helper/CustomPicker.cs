using Xamarin.Forms;

namespace GALLAVAN.ic_helper
{
    /// <summary>
    /// The app's picker; Android draws it through the head's CustomPickerRenderer, which is
    /// exported for every Picker.
    /// </summary>
    public class CustomPicker : Picker
    {
    }
}
