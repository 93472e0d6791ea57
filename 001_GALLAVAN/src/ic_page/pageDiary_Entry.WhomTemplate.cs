/*
 * Builds the item template for the diary's "whom" entries: each item is a rounded, tappable chip
 * that shows its Value, takes its colours from Color1 and Color2, and sends its own item to the
 * page-level Diary_Whom_Command when tapped.
 */
using CoreWSM;
using CoreWSM.render;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    public partial class pageDiary_Entry : ContentPage
    {

        private DataTemplate CreateDiaryWhomTemplate()
        {
            // The factory runs once for each displayed item, so each item gets its own frame,
            // gesture and label.
            return new DataTemplate(() =>
            {
                var frame = new Frame();
                frame.SetBinding(VisualElement.BackgroundColorProperty, "Color1");
                frame.CornerRadius = 10f;
                frame.Padding = new Thickness(5);
                frame.HorizontalOptions = LayoutOptions.StartAndExpand;
                frame.HasShadow = false;

                var tap = new TapGestureRecognizer();
                // The binding source is the page, so the command comes from the page's
                // BindingContext, not from the item.
                tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.Diary_Whom_Command", source: this));
                // "." binds the parameter to the tapped item itself.
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                frame.GestureRecognizers.Add(tap);

                var label = new Label();
                label.SetBinding(Label.TextProperty, "Value");
                // Font size comes from the CoreFont markup extension, called directly with a null
                // service provider.
                label.FontSize = (double)((IMarkupExtension)new CoreFont { Property_Name = "BaseFontSize17" }).ProvideValue(null);
                label.LineBreakMode = LineBreakMode.NoWrap;
                label.SetBinding(Label.TextColorProperty, "Color2");

                frame.Content = label;
                return frame;
            });
        }
	}
}
