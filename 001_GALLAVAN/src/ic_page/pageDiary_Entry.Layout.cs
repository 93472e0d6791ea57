/*
 * Builds the diary entry page's whole visual tree in code, with no XAML. A gradient page holds a
 * scrolling frame with a desire slider, a smoke switch that reveals a cigarette count with plus
 * and minus buttons, and a date-time picker. Below these come three choice sections and the add or
 * edit buttons. Almost every control binds by property path to the page's BindingContext, so
 * values and commands go through it. Text comes from translator bindings, and styles and colors
 * come from core markup extensions or resource dictionaries.
 */
using CoreWSM.render;
using Forms9Patch;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page
{
    public partial class pageDiary_Entry : ContentPage
    {
        /// <summary>
        /// The add and edit button groups are both built, and only their visibility bindings decide
        /// which one shows. The count block is bound to the same switch value, so it is hidden
        /// while the switch is off.
        /// </summary>
        private void InitializeComponent()
        {
            SetBinding(TitleProperty, Translate("Diary_Entry"));
            BackgroundColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppBackground" });

            var backgroundBrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0),
                EndPoint = new Point(1, 0)
            };
            backgroundBrush.GradientStops.Add(new GradientStop
            {
                Color = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppBackground" }),
                Offset = 0.1f
            });
            backgroundBrush.GradientStops.Add(new GradientStop
            {
                Color = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppBackgroundLight" }),
                Offset = 1f
            });
            Background = backgroundBrush;

            var formLayout = new Xamarin.Forms.StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

            // Header with icon and title
            var headerLayout = new Xamarin.Forms.StackLayout { Orientation = StackOrientation.Horizontal };
            var headerTap = new TapGestureRecognizer();
            headerTap.SetBinding(TapGestureRecognizer.CommandProperty, "Diary_Entry_Add_Show_Command");
            headerLayout.GestureRecognizers.Add(headerTap);
            var headerIcon = new CoreWSM.helper.IconLabel
            {
                Text = "fas-book",
                FontSize = ProvideCoreValue<double>(new CoreFont { Property_Name = "BaseFontSize22" }),
                TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" })
            };
            headerLayout.Children.Add(headerIcon);
            var headerTitle = new Xamarin.Forms.Label
            {
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Frame_Label_Title" })
            };
            headerTitle.SetBinding(Xamarin.Forms.Label.TextProperty, "Diary_Entry_Form_Title_Text");
            headerLayout.Children.Add(headerTitle);
            formLayout.Children.Add(headerLayout);
            formLayout.Children.Add(CreateSeparator());

            // Desire slider
            var desireLayout = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5)
            };
            desireLayout.Children.Add(CreateLeftEntryLabel("How_Strong_Is_Your_Desire_To_Smoke"));
            var desireSlider = new CoreWSM.helper.StepSlider { HorizontalOptions = LayoutOptions.FillAndExpand };
            desireSlider.SetBinding(CoreWSM.helper.StepSlider.SliderOptionProperty, "Desire_Possible_List");
            desireSlider.SetBinding(CoreWSM.helper.StepSlider.SliderValueProperty, new Binding("Diary_Desire_Slider", BindingMode.TwoWay));
            desireSlider.SetValue(CoreWSM.helper.StepSlider.SliderBackgroundColorProperty, Color.White);
            desireSlider.SliderThumbColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppHighlight" });
            desireSlider.SliderTextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
            desireSlider.SliderMinimumTrackColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppUserBackground2" });
            desireLayout.Children.Add(desireSlider);
            formLayout.Children.Add(desireLayout);
            formLayout.Children.Add(CreateSeparator());

            // Did you smoke
            var didSmokeLayout = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5)
            };
            didSmokeLayout.Children.Add(CreateLeftEntryLabel("Did_You_Smoke"));
            var didSmokeSwitch = new Xamarin.Forms.Switch
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Form_Switch" })
            };
            didSmokeSwitch.SetBinding(Xamarin.Forms.Switch.IsToggledProperty, "Diary_Did_Smoke_Toggled");
            didSmokeLayout.Children.Add(didSmokeSwitch);
            formLayout.Children.Add(didSmokeLayout);

            // How many cigarettes
            var howMuchLayout = new Xamarin.Forms.StackLayout();
            howMuchLayout.SetBinding(IsVisibleProperty, "Diary_Did_Smoke_Toggled");
            var howMuchLabel = new Xamarin.Forms.Label
            {
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Form_Label_Before_Entry" }),
                Padding = new Thickness(0, 15, 0, 0)
            };
            howMuchLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Translate("How_Any_Cigarettes"));
            howMuchLayout.Children.Add(howMuchLabel);
            var howMuchInputLayout = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            var howMuchEntry = new Xamarin.Forms.Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Form_Big_Entry" }),
                Keyboard = Keyboard.Numeric
            };
            howMuchEntry.SetBinding(Xamarin.Forms.Entry.TextProperty, "Diary_Did_Smoke_How_Much_Entry");
            howMuchInputLayout.Children.Add(howMuchEntry);
            howMuchInputLayout.Children.Add(CreatePlusMinusButton("far-plus-square", "colorGreen", "Diary_Did_Smoke_How_Much_Plus"));
            howMuchInputLayout.Children.Add(CreatePlusMinusButton("far-minus-square", "colorRed", "Diary_Did_Smoke_How_Much_Minus"));
            howMuchLayout.Children.Add(howMuchInputLayout);
            formLayout.Children.Add(howMuchLayout);
            formLayout.Children.Add(CreateSeparator());

            // When
            var whenLayout = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(5)
            };
            whenLayout.Children.Add(CreateLeftEntryLabel("When"));
            var whenPicker = new CoreWSM.helper.DateTimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            whenPicker.SetBinding(CoreWSM.helper.DateTimePicker.DateTimeSelectedProperty, "Diary_Insert_DateTime_Entry");
            whenPicker.SetBinding(CoreWSM.helper.DateTimePicker.MaxDateTimeProperty, "Diary_Insert_DateTime_Max_Entry");
            whenPicker.StyleEntry = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Form_Entry" });
            whenLayout.Children.Add(whenPicker);
            formLayout.Children.Add(whenLayout);
            formLayout.Children.Add(CreateSeparator());

            // Feelings, activities and companions
            formLayout.Children.Add(CreateChoiceSection("How_Do_You_Feel", "Diary_Possible_Feeling", CreateFeelingTemplate()));
            formLayout.Children.Add(CreateSeparator());
            formLayout.Children.Add(CreateChoiceSection("What_Do_You_Do", "Diary_Possible_Doing", CreateDoingTemplate()));
            formLayout.Children.Add(CreateSeparator());
            formLayout.Children.Add(CreateChoiceSection("With_Whom_Are_You", "Diary_Possible_Whom", CreateDiaryWhomTemplate()));

            // Add buttons
            var addLayout = new Xamarin.Forms.StackLayout();
            addLayout.SetBinding(IsVisibleProperty, "Diary_Entry_Form_Is_Add_Visible");
            addLayout.Children.Add(CreateBusyButton("Diary_Entry_Add_Now", "Diary_Entry_Add_Do_Command"));
            addLayout.Children.Add(CreateBusyButton("Cancel", "Diary_Entry_Edit_Cancel_Command"));
            formLayout.Children.Add(addLayout);

            // Edit buttons
            var editLayout = new Xamarin.Forms.StackLayout();
            editLayout.SetBinding(IsVisibleProperty, "Diary_Entry_Form_Is_Edit_Visible");
            var editButtons = new Xamarin.Forms.Grid();
            editButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            editButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var saveButton = CreateBusyButton("Save", "Diary_Entry_Edit_Do_Command");
            saveButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            Xamarin.Forms.Grid.SetColumn(saveButton, 0);
            editButtons.Children.Add(saveButton);
            var cancelButton = CreateBusyButton("Cancel", "Diary_Entry_Edit_Cancel_Command");
            cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            Xamarin.Forms.Grid.SetColumn(cancelButton, 1);
            editButtons.Children.Add(cancelButton);
            editLayout.Children.Add(editButtons);
            var orLabel = new Xamarin.Forms.Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            orLabel.SetBinding(Xamarin.Forms.Label.TextProperty, Translate("Or_"));
            editLayout.Children.Add(orLabel);
            editLayout.Children.Add(CreateBusyButton("Diary_Entry_Delete", "Diary_Entry_Delete_Do_Command"));
            formLayout.Children.Add(editLayout);

            var formFrame = new Xamarin.Forms.Frame
            {
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Frame_Element" }),
                Content = formLayout
            };
            var scroll = new Xamarin.Forms.ScrollView
            {
                BackgroundColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "AppBackground" }),
                Content = formFrame
            };
            Content = new Xamarin.Forms.ContentView { Content = scroll };
        }

        /// <summary>
        /// For the key "When" the binding path is "[When]", which is read through the indexer of
        /// the shared translator instance.
        /// </summary>
        private static Binding Translate(string key)
        {
            return new Binding("[" + key + "]", source: CoreWSM.helper.Translator.Instance);
        }

        /// <summary>
        /// Calls the extension directly with a null service provider, and the result is cast
        /// without a check, so a wrong T throws.
        /// </summary>
        private static T ProvideCoreValue<T>(IMarkupExtension extension)
        {
            return (T)extension.ProvideValue(null);
        }

        /// <summary>
        /// The page's own dictionary wins. Otherwise the application dictionary is used, and its
        /// indexer throws when the key is absent there too.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView
            {
                BackgroundColor = Color.FromRgb(0x55, 0x55, 0x55),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 1
            };
        }

        private Forms9Patch.Label CreateLeftEntryLabel(string textKey)
        {
            var label = new Forms9Patch.Label
            {
                Style = (Style)GetResource("Form_Label_Left_Entry"),
                Lines = 0,
                AutoFit = AutoFit.Width,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            label.SetBinding(Xamarin.Forms.Label.TextProperty, Translate(textKey));
            return label;
        }

        /// <summary>
        /// The size resource must hold a double and colorKey must name a Color, otherwise these
        /// casts throw at build time.
        /// </summary>
        private CoreWSM.helper.IconButton CreatePlusMinusButton(string icon, string colorKey, string commandPath)
        {
            var button = new CoreWSM.helper.IconButton
            {
                Text = icon,
                HeightRequest = (double)GetResource("PlusMinusIconWidthHeight"),
                WidthRequest = (double)GetResource("PlusMinusIconWidthHeight"),
                BackgroundColor = (Color)GetResource(colorKey),
                TextColor = Color.White,
                FontSize = ProvideCoreValue<double>(new CoreDoubleIdiom { Number = "25" })
            };
            button.SetBinding(Xamarin.Forms.Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// The FlowLayout acts as a bindable layout and creates one child from itemTemplate for
        /// each item in the collection at itemsPath.
        /// </summary>
        private Xamarin.Forms.StackLayout CreateChoiceSection(string questionKey, string itemsPath, DataTemplate itemTemplate)
        {
            var section = new Xamarin.Forms.StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0, 0, 0, 20)
            };
            var question = new Forms9Patch.Label
            {
                Style = ProvideCoreValue<Style>(new CoreStyle { Property_Name = "Form_Label_Before_Entry" }),
                Lines = 0,
                AutoFit = AutoFit.Width,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            question.SetBinding(Xamarin.Forms.Label.TextProperty, Translate(questionKey));
            section.Children.Add(question);
            var choices = new CoreWSM.helper.FlowLayout { BackgroundColor = Color.White };
            choices.SetValue(CoreWSM.helper.FlowLayout.SpacingProperty, new Thickness(5));
            choices.SetBinding(BindableLayout.ItemsSourceProperty, itemsPath);
            BindableLayout.SetItemTemplate(choices, itemTemplate);
            section.Children.Add(choices);
            return section;
        }

        /// <summary>
        /// The caption is a translated key and the command is bound by path, so the button runs
        /// whatever command that path holds on the current context.
        /// </summary>
        private static CoreWSM.helper.ButtonWithBusyIndicator CreateBusyButton(string textKey, string commandPath)
        {
            var button = new CoreWSM.helper.ButtonWithBusyIndicator();
            button.SetBinding(CoreWSM.helper.ButtonWithBusyIndicator.TextProperty, Translate(textKey));
            button.SetBinding(CoreWSM.helper.ButtonWithBusyIndicator.ButtonCommandProperty, commandPath);
            return button;
        }
    }
}
