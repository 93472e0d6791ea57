// Stand-in for the framework CoreWSM: theme colours, font sizes, styles and idiom sizes as XAML markup extensions.
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CoreWSM.render
{
    /// <summary>{CoreColor Name}: the theme colour of that name (a static property below).</summary>
    [ContentProperty(nameof(Property_Name))]
    public class CoreColor : IMarkupExtension
    {
        public static Color AppBackground { get; set; } = Color.FromHex("#F2F2F2");
        public static Color AppBackgroundLight { get; set; } = Color.White;
        public static Color AppHighlight { get; set; } = Color.FromHex("#069FBF");
        public static Color AppHighlightTextColor { get; set; } = Color.White;
        public static Color AppUserBackground1 { get; set; } = Color.FromHex("#069FBF");
        public static Color AppUserBackground2 { get; set; } = Color.FromHex("#0AB9DE");
        public static Color HeaderBackgroundColor { get; set; } = Color.FromHex("#069FBF");
        public static Color AppFrameBorderColor { get; set; } = Color.FromHex("#069FBF");
        public static Color EntryBackground { get; set; } = Color.White;
        public static Color EntryTextColor { get; set; } = Color.Black;
        public static Color TextColor { get; set; } = Color.FromHex("#333333");

        public string Property_Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider) =>
            (Color)typeof(CoreColor).GetProperty(Property_Name, BindingFlags.Public | BindingFlags.Static).GetValue(null);
    }

    /// <summary>{CoreFont Name}: a font size; BaseFontSizeNN is NN.</summary>
    [ContentProperty(nameof(Property_Name))]
    public class CoreFont : IMarkupExtension
    {
        static readonly Dictionary<string, double> Sizes = new Dictionary<string, double> { { "FontSizeMenuHeight", 20d }, { "MenuIconWidth", 24d } };

        public string Property_Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider) =>
            Sizes.TryGetValue(Property_Name, out double size) ? size : double.Parse(Property_Name.Replace("BaseFontSize", ""));
    }

    /// <summary>{CoreDoubleIdiom Number=25}: a size scaled for the device type (1 on a phone).</summary>
    public class CoreDoubleIdiom : IMarkupExtension
    {
        public string Number { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider) =>
            double.Parse(Number, System.Globalization.CultureInfo.InvariantCulture) * (Device.Idiom == TargetIdiom.Tablet ? 1.5 : 1);
    }

    /// <summary>{CoreStyle Name}: the framework's shared style of that name.</summary>
    [ContentProperty(nameof(Property_Name))]
    public class CoreStyle : IMarkupExtension
    {
        static Dictionary<string, Style> Styles;

        public string Property_Name { get; set; }

        static Style Make(Type Target, params Setter[] Setters)
        {
            var style = new Style(Target);
            foreach (var setter in Setters) style.Setters.Add(setter);
            return style;
        }

        static Setter Set(BindableProperty Property, object Value) => new Setter { Property = Property, Value = Value };

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Styles == null)
            {
                Styles = new Dictionary<string, Style>
                {
                    { "Frame_Element", Make(typeof(Frame), Set(Frame.PaddingProperty, new Thickness(10)), Set(View.MarginProperty, new Thickness(5)), Set(Frame.BorderColorProperty, CoreColor.AppFrameBorderColor), Set(VisualElement.BackgroundColorProperty, CoreColor.AppBackgroundLight)) },
                    { "Frame_Small_Element", Make(typeof(Frame), Set(Frame.PaddingProperty, new Thickness(5)), Set(Frame.BorderColorProperty, CoreColor.AppFrameBorderColor)) },
                    { "Frame_Label_Title", Make(typeof(Label), Set(Label.FontSizeProperty, 18d), Set(Label.FontAttributesProperty, FontAttributes.Bold), Set(Label.TextColorProperty, CoreColor.AppHighlight)) },
                    { "Form_Label_Title", Make(typeof(Label), Set(Label.FontSizeProperty, 17d), Set(Label.FontAttributesProperty, FontAttributes.Bold)) },
                    { "Form_Label_Before_Entry", Make(typeof(Label), Set(Label.FontSizeProperty, 15d), Set(Label.TextColorProperty, CoreColor.TextColor)) },
                    { "Form_Entry", Make(typeof(VisualElement), Set(VisualElement.BackgroundColorProperty, CoreColor.EntryBackground)) },
                    { "Form_Big_Entry", Make(typeof(Entry), Set(Entry.FontSizeProperty, 20d), Set(Entry.TextColorProperty, CoreColor.EntryTextColor)) },
                    { "Form_Switch", Make(typeof(Switch), Set(Switch.OnColorProperty, CoreColor.AppHighlight)) },
                    { "List_Element", Make(typeof(StackLayout), Set(StackLayout.SpacingProperty, 5d)) },
                };
            }
            return Styles[Property_Name];
        }
    }
}
