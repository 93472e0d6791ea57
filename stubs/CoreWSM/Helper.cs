// Stand-in for the framework CoreWSM: the translator and the shared controls (busy button, picture, icons, pickers, slider, flow layout, layers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using CoreWSM.config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CoreWSM.helper
{
    /// <summary>
    /// Texts of the app's resources (CoreConfig.ResourceManagerProject) in the selected
    /// language, falling back to CoreConfig.Language_Fallback, then to the key. Bindable as
    /// "[Key]" on Instance; {Translator Key} in XAML is TranslatorExtension.
    /// </summary>
    public class Translator : INotifyPropertyChanged
    {
        public static Translator Instance { get; } = new Translator();
        public event PropertyChangedEventHandler PropertyChanged;

        public static CultureInfo Culture
        {
            get
            {
                string language = CoreRun.Get<string>("Language_Selected");
                try { return new CultureInfo(string.IsNullOrEmpty(language) ? CoreConfig.Language_Fallback : language); }
                catch (CultureNotFoundException) { return new CultureInfo(CoreConfig.Language_Fallback); }
            }
        }

        public string this[string Key]
        {
            get
            {
                if (Key == null) return "";
                var manager = CoreConfig.ResourceManagerProject?.Value;
                string text = manager?.GetString(Key, Culture) ?? manager?.GetString(Key, new CultureInfo(CoreConfig.Language_Fallback));
                return text ?? Key;
            }
        }

        /// <summary>Every bound text reads again (after a language change).</summary>
        public void Invalidate() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
    }

    /// <summary>
    /// {Translator Key}: the text of Key. XAML looks this name up for i18n:Translator too, so
    /// {x:Static i18n:Translator.Instance} reaches the translator through Instance here.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslatorExtension : IMarkupExtension
    {
        public static Translator Instance => Translator.Instance;
        public string Text { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider) => Translator.Instance[Text];
    }

    /// <summary>A button that runs ButtonCommand and raises Clicked, showing a busy state meanwhile.</summary>
    public class ButtonWithBusyIndicator : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ButtonWithBusyIndicator), "",
            propertyChanged: (b, o, n) => ((ButtonWithBusyIndicator)b).Inner_Button.Text = (string)n);
        public static readonly BindableProperty ButtonCommandProperty = BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(ButtonWithBusyIndicator));

        public event EventHandler Clicked;
        readonly Button Inner_Button = new Button();

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand ButtonCommand { get => (ICommand)GetValue(ButtonCommandProperty); set => SetValue(ButtonCommandProperty, value); }
        public bool Is_Busy { get; private set; }

        public ButtonWithBusyIndicator()
        {
            Content = Inner_Button;
            Inner_Button.Clicked += (s, e) =>
            {
                if (Is_Busy) return;
                Is_Busy = true;
                Inner_Button.IsEnabled = false;
                try
                {
                    Clicked?.Invoke(this, EventArgs.Empty);
                    if (ButtonCommand?.CanExecute(null) ?? false) ButtonCommand.Execute(null);
                }
                finally { Is_Busy = false; Inner_Button.IsEnabled = true; }
            };
        }
    }

    /// <summary>A round picture of Size with a FullColor ring; a tap runs Command.</summary>
    public class PictureView : ContentView
    {
        public static readonly BindableProperty FullColorProperty = BindableProperty.Create(nameof(FullColor), typeof(Color), typeof(PictureView), Color.Transparent,
            propertyChanged: (b, o, n) => ((PictureView)b).BackgroundColor = (Color)n);
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(PictureView),
            propertyChanged: (b, o, n) => ((PictureView)b).Picture.Source = (ImageSource)n);
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(double), typeof(PictureView), 75d,
            propertyChanged: (b, o, n) => { var view = (PictureView)b; view.WidthRequest = view.HeightRequest = (double)n; });
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PictureView));

        readonly Image Picture = new Image { Aspect = Aspect.AspectFill };

        public Color FullColor { get => (Color)GetValue(FullColorProperty); set => SetValue(FullColorProperty, value); }
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public double Size { get => (double)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public PictureView()
        {
            Content = Picture;
            WidthRequest = HeightRequest = Size;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => { if (Command?.CanExecute(null) ?? false) Command.Execute(null); };
            GestureRecognizers.Add(tap);
        }
    }

    /// <summary>A label whose Text is an icon name (fas-..., far-..., fab-...) drawn with the icon font.</summary>
    public class IconLabel : Label { }

    /// <summary>A button whose Text is an icon name.</summary>
    public class IconButton : Button { }

    /// <summary>The icon of Icon, tinted IconColor.</summary>
    public class IconImage : ContentView
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage), "",
            propertyChanged: (b, o, n) => ((IconImage)b).Glyph.Text = (string)n);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default,
            propertyChanged: (b, o, n) => ((IconImage)b).Glyph.TextColor = (Color)n);

        readonly IconLabel Glyph = new IconLabel();

        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }

        public IconImage() { Content = Glyph; }
    }

    /// <summary>A date and a time picker over one DateTime (DateTimeSelected, two-way), at most MaxDateTime.</summary>
    public class DateTimePicker : ContentView
    {
        public static readonly BindableProperty DateTimeSelectedProperty = BindableProperty.Create(nameof(DateTimeSelected), typeof(DateTime), typeof(DateTimePicker), DateTime.Now,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((DateTimePicker)b).Show((DateTime)n));
        public static readonly BindableProperty MaxDateTimeProperty = BindableProperty.Create(nameof(MaxDateTime), typeof(DateTime), typeof(DateTimePicker), DateTime.MaxValue,
            propertyChanged: (b, o, n) => ((DateTimePicker)b).Date_Picker.MaximumDate = ((DateTime)n).Date);

        readonly DatePicker Date_Picker = new DatePicker();
        readonly TimePicker Time_Picker = new TimePicker();
        bool Showing;

        public DateTime DateTimeSelected { get => (DateTime)GetValue(DateTimeSelectedProperty); set => SetValue(DateTimeSelectedProperty, value); }
        public DateTime MaxDateTime { get => (DateTime)GetValue(MaxDateTimeProperty); set => SetValue(MaxDateTimeProperty, value); }
        public Style StyleEntry { set { Date_Picker.Style = value; Time_Picker.Style = value; } }

        public DateTimePicker()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { Date_Picker, Time_Picker } };
            Show(DateTimeSelected);
            Date_Picker.DateSelected += (s, e) => Pick();
            Time_Picker.PropertyChanged += (s, e) => { if (e.PropertyName == TimePicker.TimeProperty.PropertyName) Pick(); };
        }

        void Show(DateTime Value)
        {
            Showing = true;
            Date_Picker.Date = Value.Date;
            Time_Picker.Time = Value.TimeOfDay;
            Showing = false;
        }

        void Pick()
        {
            if (Showing) return;
            DateTime picked = Date_Picker.Date + Time_Picker.Time;
            DateTimeSelected = picked > MaxDateTime ? MaxDateTime : picked;
        }
    }

    /// <summary>Lays its children out in rows that wrap at the available width.</summary>
    public class FlowLayout : Layout<View>
    {
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(Thickness), typeof(FlowLayout), new Thickness(0),
            propertyChanged: (b, o, n) => ((FlowLayout)b).InvalidateLayout());

        public Thickness Spacing { get => (Thickness)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            double height = Arrange(widthConstraint, false);
            return new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 0 : widthConstraint, height));
        }

        protected override void LayoutChildren(double x, double y, double width, double height) => Arrange(width, true, x, y);

        double Arrange(double Width, bool Place, double Left = 0, double Top = 0)
        {
            double x = 0, y = 0, row = 0;
            foreach (View child in Children.Where(c => c.IsVisible))
            {
                Size size = child.Measure(Width, double.PositiveInfinity).Request;
                if (x > 0 && x + size.Width > Width) { x = 0; y += row + Spacing.VerticalThickness; row = 0; }
                if (Place) LayoutChildIntoBoundingRegion(child, new Rectangle(Left + x, Top + y, size.Width, size.Height));
                x += size.Width + Spacing.HorizontalThickness;
                row = Math.Max(row, size.Height);
            }
            return y + row;
        }
    }

    /// <summary>A slider over the options of SliderOption (translation keys); SliderValue is the chosen index.</summary>
    public class StepSlider : ContentView
    {
        public static readonly BindableProperty SliderOptionProperty = BindableProperty.Create(nameof(SliderOption), typeof(IList), typeof(StepSlider),
            propertyChanged: (b, o, n) => ((StepSlider)b).Update());
        public static readonly BindableProperty SliderValueProperty = BindableProperty.Create(nameof(SliderValue), typeof(int), typeof(StepSlider), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((StepSlider)b).Update());
        public static readonly BindableProperty SliderBackgroundColorProperty = BindableProperty.Create(nameof(SliderBackgroundColor), typeof(Color), typeof(StepSlider), Color.Default,
            propertyChanged: (b, o, n) => ((StepSlider)b).Slider_View.MaximumTrackColor = (Color)n);

        readonly Slider Slider_View = new Slider { Minimum = 0, Maximum = 1 };
        readonly Label Value_Label = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public IList SliderOption { get => (IList)GetValue(SliderOptionProperty); set => SetValue(SliderOptionProperty, value); }
        public int SliderValue { get => (int)GetValue(SliderValueProperty); set => SetValue(SliderValueProperty, value); }
        public Color SliderBackgroundColor { get => (Color)GetValue(SliderBackgroundColorProperty); set => SetValue(SliderBackgroundColorProperty, value); }
        public Color SliderThumbColor { set => Slider_View.ThumbColor = value; }
        public Color SliderTextColor { set => Value_Label.TextColor = value; }
        public Color SliderMinimumTrackColor { set => Slider_View.MinimumTrackColor = value; }

        public StepSlider()
        {
            Content = new StackLayout { Children = { Value_Label, Slider_View } };
            Slider_View.ValueChanged += (s, e) => SliderValue = (int)Math.Round(e.NewValue);
        }

        void Update()
        {
            int count = SliderOption?.Count ?? 0;
            Slider_View.Maximum = Math.Max(1, count - 1);
            Slider_View.Value = SliderValue;
            Value_Label.Text = SliderValue >= 0 && SliderValue < count ? Translator.Instance[SliderOption[SliderValue]?.ToString()] : "";
        }
    }

    /// <summary>{ImageResource Source}: an image embedded in the framework assembly (images/, e.g. Default_User_Pic.jpg).</summary>
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }
        public object ProvideValue(IServiceProvider serviceProvider) => ImageSource.FromResource(Source, typeof(ImageResourceExtension).Assembly);
    }

    /// <summary>
    /// A popup layer over the current page, opened and closed by
    /// CoreViewmodel.CoreLayerNavigation_Instance. Its content is ContentToPrepare, or the
    /// direct content.
    /// </summary>
    public class LayerPage : ContentView
    {
        public View ContentToPrepare { get; set; }
        public bool CloseWhenBackgroundIsClicked { get; set; }
        public LayoutOptions VerticalPosition { get; set; } = LayoutOptions.Center;
        public LayoutOptions HorizontalPosition { get; set; } = LayoutOptions.Center;

        /// <summary>A tap beside the layer: closes it when CloseWhenBackgroundIsClicked.</summary>
        public void SendBackgroundClick()
        {
            if (CloseWhenBackgroundIsClicked) CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
    }
}
