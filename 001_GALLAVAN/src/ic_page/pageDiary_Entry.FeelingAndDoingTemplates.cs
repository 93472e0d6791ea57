/*
 * Builds the tappable rounded-label views used as item templates for the diary's feeling and doing
 * lists. Both templates share one builder and differ only in which page command a tap invokes.
 */
using CoreWSM.helper;
using CoreWSM.render;
using Forms9Patch;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page {
	public partial class pageDiary_Entry:ContentPage {
		private DataTemplate CreateFeelingTemplate() {
			return new DataTemplate(() => CreateDiaryItem("BindingContext.Diary_Feeling_Command"));
		}

		private DataTemplate CreateDoingTemplate() {
			return new DataTemplate(() => CreateDiaryItem("BindingContext.Diary_Doing_Command"));
		}

		private View CreateDiaryItem(string commandPath) {
			var tap = new TapGestureRecognizer();
			// The binding source is this page, so the path starts at the page's BindingContext and
			// not at the list item the view is bound to.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
			// "." passes the whole tapped item as the command parameter.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

			var label = new Xamarin.Forms.Label();
			label.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("Value"));
			var font = new CoreFont { Property_Name = "BaseFontSize17" };
			label.FontSize = (double)((IMarkupExtension)font).ProvideValue(null);
			label.LineBreakMode = Xamarin.Forms.LineBreakMode.NoWrap;
			label.SetBinding(Xamarin.Forms.Label.TextColorProperty, new Binding("Color2"));

			var frame = new Xamarin.Forms.Frame {
				CornerRadius = 10,
				Padding = new Thickness(5),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HasShadow = false
			};
			frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Color1"));
			frame.GestureRecognizers.Add(tap);
			frame.Content = label;
			return frame;
		}
	}
}
