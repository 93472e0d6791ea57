/*
 * Builds the diary calendar page in code: a try picker or no-try notice, an add-entry button, a
 * month calendar reporting changes to SelectedMonthChanged, and the entry list for the chosen
 * date.
 */
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CoreWSM.helper;
using CoreWSM.render;
using EasyCalendarControl;
using EasyCalendarControl.Models;
using GALLAVAN.ic_helper;
using static EasyCalendarControl.Models.DateMarker;

namespace GALLAVAN.ic_page
{
    public partial class pageDiary_Calendar : ContentPage
    {
        /// <summary>
        /// Bindings without a source resolve against the page's BindingContext; translated texts
        /// bind to Translator.Instance by indexer key.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(Page.TitleProperty, new Binding("[Nav_Diary_Calendar]", source: Translator.Instance));
            BackgroundColor = GetCoreColor("AppBackground");

            var backgroundBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            backgroundBrush.GradientStops.Add(new GradientStop { Color = GetCoreColor("AppBackground"), Offset = 0.1f });
            backgroundBrush.GradientStops.Add(new GradientStop { Color = GetCoreColor("AppBackgroundLight"), Offset = 1f });
            Background = backgroundBrush;

            var scrollView = new ScrollView
            {
                BackgroundColor = GetCoreColor("AppBackground")
            };

            var outerStack = new StackLayout
            {
                BackgroundColor = GetCoreColor("AppBackground"),
                Padding = new Thickness(5)
            };
            Grid.SetRow(outerStack, 0);

            var contentStack = new StackLayout();

            var tryStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5, 0)
            };

            var noTryFrame = new Frame
            {
                Style = GetCoreStyle("Frame_Small_Element"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            noTryFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("Frame_No_Try_Added_Is_Visible"));

            var noTryLabel = new Label
            {
                TextColor = GetCoreColor("TextColor"),
                FontSize = GetCoreFont("BaseFontSize17"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            noTryLabel.SetBinding(Label.TextProperty, new Binding("[No_Try_Added]", source: Translator.Instance));
            noTryFrame.Content = noTryLabel;
            tryStack.Children.Add(noTryFrame);

            var tryPicker = new CustomPicker
            {
                ItemDisplayBinding = new Binding("Try_Select_Text"),
                BackgroundColor = GetCoreColor("EntryBackground"),
                TextColor = GetCoreColor("EntryTextColor"),
                FontSize = GetCoreFont("BaseFontSize17"),
                MinimumWidthRequest = GetCoreDoubleIdiom("80"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            tryPicker.SetBinding(Picker.TitleProperty, new Binding("[Please_Select]", source: Translator.Instance));
            tryPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Try_List_OC"));
            tryPicker.SetBinding(Picker.SelectedItemProperty, new Binding("Try_Now"));
            tryPicker.SetBinding(VisualElement.IsVisibleProperty, new Binding("Try_Picker_Is_Visible"));
            tryStack.Children.Add(tryPicker);
            contentStack.Children.Add(tryStack);

            var addEntryButton = new ButtonWithBusyIndicator
            {
                Margin = new Thickness(5)
            };
            addEntryButton.SetBinding(ButtonWithBusyIndicator.TextProperty, new Binding("[Diary_Entry_Add]", source: Translator.Instance));
            addEntryButton.SetBinding(ButtonWithBusyIndicator.ButtonCommandProperty, new Binding("Diary_Entry_Add_Command"));
            contentStack.Children.Add(addEntryButton);

            var calendar = new CalendarControl();
            calendar.DateChanged += SelectedMonthChanged;
            calendar.SetBinding(CalendarControl.DateProperty, new Binding("Diary_Calendar_Date"));
            calendar.SetBinding(CalendarControl.Date_Marker_ListProperty, new Binding("Calendar_Date_Marker_List_Prepare"));
            calendar.SetValue(CalendarControl.ShowMonthHeaderProperty, true);
            calendar.SetValue(CalendarControl.MonthCanChangeProperty, true);
            calendar.SetValue(CalendarControl.WithIconProperty, true);
            contentStack.Children.Add(calendar);

            var entriesTitleLabel = new Label
            {
                Style = (Style)Application.Current.Resources["List_Label_Title"]
            };
            entriesTitleLabel.SetBinding(Label.TextProperty, new Binding("[Your_Diary_Entries]", source: Translator.Instance));
            contentStack.Children.Add(entriesTitleLabel);

            var emptyDiaryLabel = new Label
            {
                FontSize = GetCoreFont("BaseFontSize18"),
                FontAttributes = FontAttributes.Bold,
                TextColor = GetCoreColor("TextColor")
            };
            emptyDiaryLabel.SetBinding(Label.TextProperty, new Binding("[No_Diary_In_DB]", source: Translator.Instance));
            emptyDiaryLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Diary_Is_Empty_Visible"));
            contentStack.Children.Add(emptyDiaryLabel);

            var diaryList = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = GetCoreColor("AppBackground")
            };
            diaryList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Diary_List_OC_For_Date"));
            diaryList.SetBinding(VisualElement.IsVisibleProperty, new Binding("Diary_List_Visible"));
            BindableLayout.SetItemTemplate(diaryList, new DataTemplate(new DiaryItemTemplate { root = this }.LoadDataTemplate));
            contentStack.Children.Add(diaryList);

            outerStack.Children.Add(contentStack);
            scrollView.Content = outerStack;
            Content = new ContentView { Content = scrollView };
        }

        private static Color GetCoreColor(string propertyName)
        {
            // Each helper runs its markup extension directly, outside XAML, with a null service
            // provider.
            return (Color)((IMarkupExtension)new CoreColor { Property_Name = propertyName }).ProvideValue(null);
        }

        private static double GetCoreFont(string propertyName)
        {
            return (double)((IMarkupExtension)new CoreFont { Property_Name = propertyName }).ProvideValue(null);
        }

        private static Style GetCoreStyle(string propertyName)
        {
            return (Style)((IMarkupExtension)new CoreStyle { Property_Name = propertyName }).ProvideValue(null);
        }

        private static double GetCoreDoubleIdiom(string number)
        {
            return (double)((IMarkupExtension)new CoreDoubleIdiom { Number = number }).ProvideValue(null);
        }
    }
}
