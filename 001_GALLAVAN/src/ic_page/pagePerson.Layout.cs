/*
 * Builds the person page's visual tree in code: a scrolling stack of three frames, which are a
 * trigger for adding a person, the add/edit form and the bound list of persons. Each frame's
 * visibility is bound to a flag on the binding context. Theme colors, styles and sizes are
 * resolved by running markup extensions through ProvideValue, which reads the page's name scope,
 * so that scope is set before any lookup. Visible texts bind to the translator's indexer through
 * Translate. Small factory methods build the repeated rows, labels, buttons and separators.
 */
using CoreWSM.helper;
using CoreWSM.render;
using GALLAVAN.ic_helper;
using System.Collections.Generic;
using I18N = CoreWSM.helper.Translator;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Internals;
using Button = Xamarin.Forms.Button;
using DatePicker = Xamarin.Forms.DatePicker;
using Entry = Xamarin.Forms.Entry;
using Label = Xamarin.Forms.Label;
using ScrollView = Xamarin.Forms.ScrollView;

namespace GALLAVAN.ic_page
{
    public partial class pagePerson : ContentPage
    {
        /// <summary>
        /// The list's item template is attached only after the ScrollView and ContentView exist,
        /// because its loader receives the whole ancestor chain from the template up to the page.
        /// The named scroll view and picture label are then copied into fields.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);

            SetBinding(TitleProperty, Translate("Add_New_Person"));
            BackgroundColor = (Color)ProvideValue(new CoreColor { Property_Name = "AppBackground" }, this, BackgroundColorProperty);

            var backgroundBrush = new LinearGradientBrush { StartPoint = new Point(0, 0), EndPoint = new Point(1, 0) };
            var backgroundStart = new GradientStop();
            backgroundStart.Color = (Color)ProvideValue(new CoreColor { Property_Name = "AppBackground" }, backgroundStart, GradientStop.ColorProperty);
            backgroundStart.Offset = 0.1f;
            backgroundBrush.GradientStops.Add(backgroundStart);
            var backgroundEnd = new GradientStop();
            backgroundEnd.Color = (Color)ProvideValue(new CoreColor { Property_Name = "AppBackgroundLight" }, backgroundEnd, GradientStop.ColorProperty);
            backgroundEnd.Offset = 1f;
            backgroundBrush.GradientStops.Add(backgroundEnd);
            Background = backgroundBrush;

            var mainStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            // Frame to open the form for a new person
            var addNewFrame = new Frame();
            addNewFrame.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Element" }, addNewFrame, StyleProperty);
            addNewFrame.SetBinding(IsVisibleProperty, "Person_Add_New_Button_Visible");
            var addNewStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            var addNewTap = new TapGestureRecognizer();
            addNewTap.SetBinding(TapGestureRecognizer.CommandProperty, "Person_Add_Show_Command");
            addNewStack.GestureRecognizers.Add(addNewTap);
            addNewStack.Children.Add(CreateTitleIcon());
            var addNewTitle = new Label();
            addNewTitle.SetBinding(Label.TextProperty, Translate("Add_New_Person"));
            addNewTitle.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Label_Title" }, addNewTitle, StyleProperty);
            addNewStack.Children.Add(addNewTitle);
            addNewFrame.Content = addNewStack;
            mainStack.Children.Add(addNewFrame);

            // Person form
            var formFrame = new Frame();
            formFrame.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Element" }, formFrame, StyleProperty);
            formFrame.SetBinding(IsVisibleProperty, "Person_Form_Visible");
            var formStack = new StackLayout();

            var formTitleStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            formTitleStack.Children.Add(CreateTitleIcon());
            var formTitle = new Label();
            formTitle.SetBinding(Label.TextProperty, "Person_Form_Title_Text");
            formTitle.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Label_Title" }, formTitle, StyleProperty);
            formTitleStack.Children.Add(formTitle);
            formStack.Children.Add(formTitleStack);

            var nameStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5)
            };
            var nameLabel = new Forms9Patch.Label();
            nameLabel.SetBinding(Label.TextProperty, Translate("Person_Name"));
            nameLabel.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Form_Label_Before_Entry" }, nameLabel, StyleProperty);
            nameLabel.Lines = 1;
            nameLabel.AutoFit = Forms9Patch.AutoFit.Width;
            nameLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            nameStack.Children.Add(nameLabel);
            var nameEntry = new Entry();
            nameEntry.FontSize = (double)ProvideValue(new CoreFont { Property_Name = "BaseFontSize17" }, nameEntry, Entry.FontSizeProperty);
            nameEntry.SetBinding(Entry.TextProperty, "Person_Name_Entry");
            nameEntry.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Form_Entry" }, nameEntry, StyleProperty);
            nameEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
            nameStack.Children.Add(nameEntry);
            formStack.Children.Add(nameStack);

            var sexStack = CreateFormRow();
            sexStack.Children.Add(CreateLeftLabel("Sex"));
            var sexButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(5),
                Padding = new Thickness(0)
            };
            sexButtons.Children.Add(CreateSexButton("fas-venus", "Person_Sex_Woman_Color", "Person_Sex_Woman"));
            sexButtons.Children.Add(CreateSexButton("fas-mars", "Person_Sex_Man_Color", "Person_Sex_Man"));
            sexButtons.Children.Add(CreateSexButton("fas-transgender", "Person_Sex_Diverse_Color", "Person_Sex_Diverse"));
            sexStack.Children.Add(sexButtons);
            formStack.Children.Add(sexStack);

            var birthdayStack = CreateFormRow();
            birthdayStack.Children.Add(CreateLeftLabel("Birthday"));
            var birthdayPicker = new DatePicker();
            birthdayPicker.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Form_Entry" }, birthdayPicker, StyleProperty);
            birthdayPicker.HorizontalOptions = LayoutOptions.EndAndExpand;
            birthdayPicker.SetBinding(DatePicker.DateProperty, "Person_Birthday_Entry");
            birthdayPicker.SetBinding(DatePicker.MaximumDateProperty, "Person_Birthday_Entry_Max");
            birthdayPicker.WidthRequest = (double)ProvideValue(new CoreDoubleIdiom { Number = "150" }, birthdayPicker, WidthRequestProperty);
            birthdayStack.Children.Add(birthdayPicker);
            formStack.Children.Add(birthdayStack);

            var pictureLabel = new Label();
            pictureLabel.SetBinding(Label.TextProperty, Translate("Picture"));
            pictureLabel.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "Form_Label_Left_Entry" }, pictureLabel, StyleProperty);
            pictureLabel.Padding = new Thickness(0, 15, 0, 0);
            formStack.Children.Add(pictureLabel);

            var pictureView = new PictureView();
            pictureView.SetValue(PictureView.FullColorProperty, Color.FromRgb(57, 120, 142));
            pictureView.SetBinding(PictureView.ImageSourceProperty, "Person_Picture_Local_ImageSource");
            pictureView.SetValue(PictureView.SizeProperty, 200d);
            pictureView.SetBinding(PictureView.CommandProperty, "Person_Picture_Local_Click_Command");
            AutomationProperties.SetLabeledBy(pictureView, pictureLabel);
            formStack.Children.Add(pictureView);

            var addButtons = new StackLayout();
            addButtons.SetBinding(IsVisibleProperty, "Person_Form_Is_Add_Visible");
            addButtons.Children.Add(CreateBusyButton("Person_Add_Now", "Person_Add_Do_Command"));
            addButtons.Children.Add(CreateBusyButton("Cancel", "Person_Edit_Cancel_Command"));
            formStack.Children.Add(addButtons);

            var editButtons = new StackLayout();
            editButtons.SetBinding(IsVisibleProperty, "Person_Form_Is_Edit_Visible");
            var editGrid = new Grid();
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            editGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var saveButton = CreateBusyButton("Save", "Person_Edit_Do_Command");
            saveButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            Grid.SetColumn(saveButton, 0);
            editGrid.Children.Add(saveButton);
            var cancelButton = CreateBusyButton("Cancel", "Person_Edit_Cancel_Command");
            cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            Grid.SetColumn(cancelButton, 1);
            editGrid.Children.Add(cancelButton);
            editButtons.Children.Add(editGrid);

            var orStack = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(10) };
            orStack.Children.Add(CreateSeparator());
            var orLabel = new Label();
            orLabel.SetBinding(Label.TextProperty, Translate("Or"));
            orLabel.TextColor = (Color)ProvideValue(new CoreColor { Property_Name = "TextColor" }, orLabel, Label.TextColorProperty);
            orLabel.HorizontalOptions = LayoutOptions.Center;
            orLabel.VerticalOptions = LayoutOptions.Center;
            orLabel.FontSize = (double)ProvideValue(new CoreFont { Property_Name = "BaseFontSize15" }, orLabel, Label.FontSizeProperty);
            orStack.Children.Add(orLabel);
            orStack.Children.Add(CreateSeparator());
            editButtons.Children.Add(orStack);
            editButtons.Children.Add(CreateBusyButton("Person_Delete", "Person_Delete_Do_Command"));
            formStack.Children.Add(editButtons);

            formFrame.Content = formStack;
            mainStack.Children.Add(formFrame);

            // List of persons
            var listFrame = new Frame();
            listFrame.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Element" }, listFrame, StyleProperty);
            listFrame.SetBinding(IsVisibleProperty, "Person_List_Box_Visible");
            var listStack = new StackLayout();
            var listTitle = new Label();
            listTitle.SetBinding(Label.TextProperty, Translate("Your_Person_List"));
            listTitle.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "Frame_Label_Title" }, listTitle, StyleProperty);
            listStack.Children.Add(listTitle);
            var personListLayout = new StackLayout();
            personListLayout.Style = (Style)ProvideValue(new CoreStyle { Property_Name = "List_Element" }, personListLayout, StyleProperty);
            personListLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Person_List_OC");
            listStack.Children.Add(personListLayout);
            listFrame.Content = listStack;
            mainStack.Children.Add(listFrame);

            var contentScroll = new ScrollView { Content = mainStack };
            var contentView = new ContentView { Content = contentScroll };

            var personTemplate = new DataTemplate();
            var personTemplateLoader = new PersonTemplate
            {
                parentValues = new object[] { personTemplate, personListLayout, listStack, listFrame, mainStack, contentScroll, contentView, this },
                root = this
            };
            ((IDataTemplate)personTemplate).LoadTemplate = personTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(personListLayout, personTemplate);

            ((INameScope)nameScope).RegisterName("Content_Scroll", contentScroll);
            ((INameScope)nameScope).RegisterName("Person_Picture_Label", pictureLabel);
            Content_Scroll = contentScroll;
            Person_Picture_Label = pictureLabel;

            Content = contentView;
        }

        private static Binding Translate(string key)
        {
            // The path goes through the translator's indexer, so for the key "Cancel" the path is
            // "[Cancel]" and the text follows that indexer's value.
            return new Binding("[" + key + "]", source: I18N.Instance);
        }

        private object ProvideValue(IMarkupExtension extension, object target, BindableProperty property)
        {
            var serviceProvider = new XamlServiceProvider();
            // The target and the page form the parent chain handed to the extension, and the
            // page's name scope comes along, so this must run after InitializeComponent has set
            // that scope.
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target, this }, property, NameScope.GetNameScope(this)));
            return extension.ProvideValue(serviceProvider);
        }

        private IconLabel CreateTitleIcon()
        {
            var icon = new IconLabel { Text = "fas-user" };
            icon.FontSize = (double)ProvideValue(new CoreFont { Property_Name = "BaseFontSize22" }, icon, Label.FontSizeProperty);
            icon.TextColor = (Color)ProvideValue(new CoreColor { Property_Name = "TextColor" }, icon, Label.TextColorProperty);
            return icon;
        }

        private static StackLayout CreateFormRow()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5)
            };
        }

        private Forms9Patch.Label CreateLeftLabel(string textKey)
        {
            var label = new Forms9Patch.Label();
            label.SetBinding(Label.TextProperty, Translate(textKey));
            label.Style = (Style)ProvideValue(new StaticResourceExtension { Key = "Form_Label_Left_Entry" }, label, StyleProperty);
            label.Lines = 1;
            label.AutoFit = Forms9Patch.AutoFit.Width;
            label.HorizontalOptions = LayoutOptions.StartAndExpand;
            label.VerticalOptions = LayoutOptions.CenterAndExpand;
            return label;
        }

        private IconButton CreateSexButton(string icon, string colorPath, string commandPath)
        {
            var button = new IconButton { Text = icon };
            // One resource key sizes both dimensions, which keeps the icon buttons square.
            button.HeightRequest = (double)ProvideValue(new StaticResourceExtension { Key = "IconWidthHeightSex" }, button, HeightRequestProperty);
            button.WidthRequest = (double)ProvideValue(new StaticResourceExtension { Key = "IconWidthHeightSex" }, button, WidthRequestProperty);
            // The color and command come from binding paths, so the selected state and the action
            // of each sex button live on the binding context.
            button.SetBinding(BackgroundColorProperty, colorPath);
            button.TextColor = Color.White;
            button.FontSize = (double)ProvideValue(new CoreDoubleIdiom { Number = "25" }, button, Button.FontSizeProperty);
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        private static ButtonWithBusyIndicator CreateBusyButton(string textKey, string commandPath)
        {
            var button = new ButtonWithBusyIndicator();
            button.SetBinding(ButtonWithBusyIndicator.TextProperty, Translate(textKey));
            // The command path binds to ButtonCommandProperty rather than a plain Command.
            button.SetBinding(ButtonWithBusyIndicator.ButtonCommandProperty, commandPath);
            return button;
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView
            {
                BackgroundColor = Color.FromRgb(85, 85, 85),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 1
            };
        }
    }
}
