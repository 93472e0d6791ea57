// Stand-in for AiForms.SettingsView (not served; assembly SettingsView): sections of button cells, shown as a
// title label per section and a button per visible cell that runs the cell's Command with its CommandParameter.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace AiForms.Renderers
{
    [ContentProperty(nameof(Sections))]
    public class SettingsView : ContentView
    {
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(SettingsView), false);

        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public ObservableCollection<Section> Sections { get; } = new ObservableCollection<Section>();

        public SettingsView()
        {
            Sections.CollectionChanged += (s, e) =>
            {
                foreach (Section section in Sections) { section.Cells.CollectionChanged -= Rebuild; section.Cells.CollectionChanged += Rebuild; }
                Rebuild(null, null);
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (Section section in Sections) SetInheritedBindingContext(section, BindingContext);
        }

        /// <summary>
        /// Only section titles and the cells' titles, visibility and commands reach the screen.
        /// FooterText, TitleAlignment, IconSource and HasUnevenRows are stored but never used here,
        /// whereas AiForms.SettingsView draws section footers and cell icons.
        /// </summary>
        void Rebuild(object sender, EventArgs e)
        {
            var layout = new StackLayout();
            foreach (Section section in Sections)
            {
                SetInheritedBindingContext(section, BindingContext);
                var title = new Label { FontAttributes = FontAttributes.Bold };
                title.SetBinding(Label.TextProperty, new Binding(nameof(Section.Title), source: section));
                layout.Children.Add(title);
                foreach (ButtonCell cell in section.Cells)
                {
                    var button = new Button();
                    button.SetBinding(Button.TextProperty, new Binding(nameof(ButtonCell.Title), source: cell));
                    button.SetBinding(IsVisibleProperty, new Binding(nameof(ButtonCell.IsVisible), source: cell));
                    button.Clicked += (s, a) => { if (cell.Command?.CanExecute(cell.CommandParameter) ?? false) cell.Command.Execute(cell.CommandParameter); };
                    layout.Children.Add(button);
                }
            }
            Content = layout;
        }
    }

    [ContentProperty(nameof(Cells))]
    public class Section : Element
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Section), "");
        public static readonly BindableProperty FooterTextProperty = BindableProperty.Create(nameof(FooterText), typeof(string), typeof(Section), "");

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string FooterText { get => (string)GetValue(FooterTextProperty); set => SetValue(FooterTextProperty, value); }
        public ObservableCollection<ButtonCell> Cells { get; } = new ObservableCollection<ButtonCell>();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (ButtonCell cell in Cells) SetInheritedBindingContext(cell, BindingContext);
        }
    }

    public class ButtonCell : Element
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ButtonCell), "");
        public static readonly BindableProperty TitleAlignmentProperty = BindableProperty.Create(nameof(TitleAlignment), typeof(TextAlignment), typeof(ButtonCell), TextAlignment.Center);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ButtonCell));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ButtonCell));
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(ButtonCell));
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(ButtonCell), true);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public TextAlignment TitleAlignment { get => (TextAlignment)GetValue(TitleAlignmentProperty); set => SetValue(TitleAlignmentProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource IconSource { get => (ImageSource)GetValue(IconSourceProperty); set => SetValue(IconSourceProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
    }
}
