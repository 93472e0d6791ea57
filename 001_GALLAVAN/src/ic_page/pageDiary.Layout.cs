/*
 * Builds the diary page's whole view tree in code: a grid whose star-sized top row scrolls the
 * person card, entry list and buttons, and whose fixed 60-unit bottom row holds the delete-all
 * button. Most elements bind to named properties and commands on the page's binding context, while
 * visible text is looked up by key on Translator.Instance.
 */
using CoreWSM.helper;
using CoreWSM.render;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    public partial class pageDiary : ContentPage
    {
        private void InitializeComponent()
        {
            SetBinding(Page.TitleProperty, new Binding("[Nav_Diary]", source: Translator.Instance));
            BackgroundColor = CoreColorValue("AppBackground");

            LinearGradientBrush backgroundBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            backgroundBrush.GradientStops.Add(new GradientStop { Color = CoreColorValue("AppBackground"), Offset = 0.1f });
            backgroundBrush.GradientStops.Add(new GradientStop { Color = CoreColorValue("AppBackgroundLight"), Offset = 1f });
            Background = backgroundBrush;

            ToolbarItem addToolbarItem = new ToolbarItem
            {
                Text = "+",
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };
            addToolbarItem.Clicked += ToolbarItem_Clicked;
            ToolbarItems.Add(addToolbarItem);

            Grid mainGrid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            ScrollView scrollView = new ScrollView();
            Grid.SetRow(scrollView, 0);

            StackLayout contentStack = new StackLayout { Margin = new Thickness(5, 0) };

            // Person card
            StackLayout personRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0, 5)
            };

            Frame personFrame = new Frame
            {
                Style = CoreStyleValue("Frame_Small_Element"),
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            personFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("Try_Is_Visible"));

            StackLayout personStack = new StackLayout();

            Forms9Patch.Label titleLabel = new Forms9Patch.Label
            {
                FontAttributes = FontAttributes.Bold,
                Style = CoreStyleValue("Form_Label_Title")
            };
            titleLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("Try_Title_Text"));
            titleLabel.SetValue(Forms9Patch.Label.LinesProperty, 1);
            titleLabel.SetValue(Forms9Patch.Label.AutoFitProperty, Forms9Patch.AutoFit.Width);
            personStack.Children.Add(titleLabel);

            StackLayout personDetailRow = new StackLayout { Orientation = StackOrientation.Horizontal };

            PictureView personPicture = new PictureView { VerticalOptions = LayoutOptions.Start };
            personPicture.SetValue(PictureView.FullColorProperty, Color.FromHex("#069DBF"));
            personPicture.SetBinding(PictureView.ImageSourceProperty, new Binding("Person_Picture_ImageSource"));
            personPicture.SetValue(PictureView.SizeProperty, 75d);
            personDetailRow.Children.Add(personPicture);

            StackLayout personTextStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };

            Forms9Patch.Label nameLabel = new Forms9Patch.Label
            {
                FontSize = CoreFontValue("BaseFontSize20"),
                TextColor = CoreColorValue("TextColor"),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            nameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("Person_Name"));
            nameLabel.SetValue(Forms9Patch.Label.LinesProperty, 1);
            nameLabel.SetValue(Forms9Patch.Label.AutoFitProperty, Forms9Patch.AutoFit.Width);
            personTextStack.Children.Add(nameLabel);

            StackLayout birthDateRow = new StackLayout { Orientation = StackOrientation.Horizontal };

            Frame birthDateFrame = new Frame
            {
                BackgroundColor = Color.FromHex("#069DBF"),
                HasShadow = false,
                CornerRadius = 3f,
                Padding = new Thickness(4),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(birthDateFrame, 1);
            Grid.SetColumn(birthDateFrame, 1);

            Xamarin.Forms.Label birthDateLabel = new Xamarin.Forms.Label
            {
                TextColor = Color.FromHex("#F2F2F2"),
                FontSize = CoreFontValue("BaseFontSize15"),
                FontAttributes = FontAttributes.Bold
            };
            birthDateLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("Person_Birth_Date_Text"));
            birthDateFrame.Content = birthDateLabel;
            birthDateRow.Children.Add(birthDateFrame);

            StackLayout actionRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            actionRow.Children.Add(CreateIconFrame("Try_Add_Command", "fas-plus"));
            actionRow.Children.Add(CreateIconFrame("Try_Change_Command", "fas-exchange-alt"));
            birthDateRow.Children.Add(actionRow);

            personTextStack.Children.Add(birthDateRow);
            personDetailRow.Children.Add(personTextStack);
            personStack.Children.Add(personDetailRow);
            personFrame.Content = personStack;
            personRow.Children.Add(personFrame);
            contentStack.Children.Add(personRow);

            // Add entry
            ButtonWithBusyIndicator addEntryButton = new ButtonWithBusyIndicator { Margin = new Thickness(5) };
            addEntryButton.SetBinding(ButtonWithBusyIndicator.TextProperty, new Binding("[Diary_Entry_Add]", source: Translator.Instance));
            addEntryButton.SetBinding(ButtonWithBusyIndicator.ButtonCommandProperty, new Binding("Diary_Entry_Add_Command"));
            addEntryButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Diary_Entry_Add_Is_Visible"));
            contentStack.Children.Add(addEntryButton);

            // Diary entries
            Xamarin.Forms.Label entriesTitleLabel = new Xamarin.Forms.Label
            {
                Style = (Style)Application.Current.Resources["List_Label_Title"],
                Margin = new Thickness(5)
            };
            entriesTitleLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("[Your_Diary_Entries]", source: Translator.Instance));
            contentStack.Children.Add(entriesTitleLabel);

            Xamarin.Forms.Label emptyLabel = new Xamarin.Forms.Label
            {
                FontSize = CoreFontValue("BaseFontSize18"),
                FontAttributes = FontAttributes.Bold,
                TextColor = CoreColorValue("TextColor"),
                Margin = new Thickness(0, 5)
            };
            emptyLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding("[No_Diary_In_DB]", source: Translator.Instance));
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Diary_Is_Empty_Visible"));
            contentStack.Children.Add(emptyLabel);

            StackLayout diaryListStack = new StackLayout();
            diaryListStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Diary_List_OC"));
            diaryListStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Diary_List_Visible"));
            BindableLayout.SetItemTemplate(diaryListStack, new DataTemplate(LoadDiaryEntryTemplate));
            contentStack.Children.Add(diaryListStack);

            scrollView.Content = contentStack;
            mainGrid.Children.Add(scrollView);

            // Delete all
            StackLayout bottomStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(5)
            };
            Grid.SetRow(bottomStack, 1);

            ButtonWithBusyIndicator deleteAllButton = new ButtonWithBusyIndicator { HorizontalOptions = LayoutOptions.FillAndExpand };
            deleteAllButton.SetBinding(ButtonWithBusyIndicator.TextProperty, new Binding("[Delete_All_Diary_Entries]", source: Translator.Instance));
            deleteAllButton.SetBinding(ButtonWithBusyIndicator.ButtonCommandProperty, new Binding("Diary_Delete_All_Do_Command"));
            bottomStack.Children.Add(deleteAllButton);
            mainGrid.Children.Add(bottomStack);

            Content = mainGrid;
        }

        private static Frame CreateIconFrame(string commandPath, string iconText)
        {
            Frame iconFrame = new Frame
            {
                CornerRadius = 10f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.End,
                Padding = new Thickness(5),
                Margin = new Thickness(2),
                BackgroundColor = Color.FromHex("#F24949"),
                BorderColor = Color.FromHex("#233D4D")
            };

            TapGestureRecognizer tapGesture = new TapGestureRecognizer();
            // The path resolves against the frame's inherited binding context, so each icon runs
            // the command named by the caller.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath));
            iconFrame.GestureRecognizers.Add(tapGesture);

            // The font size comes from application resources; a missing key throws when the page
            // is built.
            IconLabel iconLabel = new IconLabel
            {
                Text = iconText,
                TextColor = Color.FromHex("#233D4D"),
                FontSize = (double)Application.Current.Resources["FontSizeSexIcon"],
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            iconFrame.Content = iconLabel;

            return iconFrame;
        }

        private static Color CoreColorValue(string propertyName)
        {
            // The extension is given a null service provider, and the cast throws if it yields
            // something other than a Color.
            return (Color)((IMarkupExtension)new CoreColor { Property_Name = propertyName }).ProvideValue(null);
        }

        private static double CoreFontValue(string propertyName)
        {
            return (double)((IMarkupExtension)new CoreFont { Property_Name = propertyName }).ProvideValue(null);
        }

        private static Style CoreStyleValue(string propertyName)
        {
            return (Style)((IMarkupExtension)new CoreStyle { Property_Name = propertyName }).ProvideValue(null);
        }
    }
}
