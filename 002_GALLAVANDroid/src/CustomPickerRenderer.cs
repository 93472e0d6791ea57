/*
 * Puts a clock icon on every Xamarin.Forms Picker in the assembly by replacing its Android
 * renderer. The icon is applied when the element is attached and again after each property change.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Picker), typeof(GALLAVAN.Droid.CustomPickerRenderer))]
namespace GALLAVAN.Droid
{
    public class CustomPickerRenderer : PickerRenderer    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            SetControlStyle();
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // This runs on every property change, not only ones that touch the icon, so the
            // drawable is reloaded each time.
            SetControlStyle();
        }
        private void SetControlStyle()
        {
            if (Control != null)
            {
                var clockIcon = Resources.GetDrawable(Resource.Drawable.clock);
                clockIcon.SetBounds(5, 5, 5, 5);
                // The Relative variant places the icon at the end side: the right in left-to-right
                // layouts, the left in right-to-left ones. The nulls clear the other three sides.
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, clockIcon, null);
            }
        }
    }
}
