/*
 * Builds in code the visual tree of one diary entry, returned as a data template. The card is a
 * framed stack. Its border color, date, smoke icon, desire value and text, desire bar widths and
 * three detail texts are bound to properties of the item's binding context. The three detail
 * titles are bound to Translator.Instance instead. Tapping the card runs the page's Diary_Tapped
 * handler. Theme colors, font sizes, static resources and an idiom-dependent double are read once
 * at build time. Each is read by running its markup extension through a hand-built service
 * provider, whose target chain is the element followed by parentValues.
 */
using System;
using CoreWSM.helper;
using CoreWSM.render;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace GALLAVAN.ic_page {
    public partial class pageDiary : ContentPage {
        /// <summary>
        /// Every call makes a new builder, so each call returns a separate tree. Both fields are
        /// set in the initializer because LoadDataTemplate reads root when wiring the tap handler
        /// and ProvideValue reads parentValues.
        /// </summary>
        object LoadDiaryEntryTemplate () => new DiaryEntryTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate ();

        private sealed partial class DiaryEntryTemplate {
            /// <summary>
            /// Making a delegate from Diary_Tapped on a null root throws, so root must be set
            /// before LoadDataTemplate runs.
            /// </summary>
            internal pageDiary root;
            /// <summary>
            /// These values are appended after the target element in ProvideValue. For example,
            /// {page} becomes {dateLabel, page}, so extensions can look past the element up to the
            /// page. A null array throws when its Length is read.
            /// </summary>
            internal object[] parentValues;
            internal object LoadDataTemplate () {
                var cell = new StackLayout { Padding = new Thickness (0), Margin = new Thickness (0) };

                var frame = new Frame {
                    Margin = new Thickness (5),
                    Padding = new Thickness (0),
                    CornerRadius = 3,
                    IsClippedToBounds = true,
                    BackgroundColor = Color.White,
                    HasShadow = false
                };
                // The same Diary_Desire_Color binding also colors the desire bar, so the border
                // and the bar always show the same color.
                frame.SetBinding (Frame.BorderColorProperty, new Binding ("Diary_Desire_Color"));
                var tap = new TapGestureRecognizer ();
                tap.Tapped += root.Diary_Tapped;
                frame.GestureRecognizers.Add (tap);

                var content = new StackLayout { Orientation = StackOrientation.Vertical };

                var header = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness (5, 10) };
                var dateLabel = new Label { FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.CenterAndExpand };
                dateLabel.SetBinding (Label.TextProperty, new Binding ("Diary_Insert_DateTime_Local"));
                // The resolved color is assigned as a plain value, not a binding, so a later theme
                // change does not reach an already built cell.
                dateLabel.TextColor = CoreColorValue ("TextColor", dateLabel, Label.TextColorProperty);
                dateLabel.FontSize = CoreFontValue ("BaseFontSize21", dateLabel, Label.FontSizeProperty);
                header.Children.Add (dateLabel);

                var smokeIcon = new IconImage {
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                smokeIcon.SetBinding (IconImage.IconProperty, new Binding ("Diary_Did_Smoke_Icon"));
                // Height and width use the same key, so the icon is square.
                smokeIcon.HeightRequest = CoreFontValue ("MenuIconWidth", smokeIcon, VisualElement.HeightRequestProperty);
                smokeIcon.WidthRequest = CoreFontValue ("MenuIconWidth", smokeIcon, VisualElement.WidthRequestProperty);
                smokeIcon.SetBinding (IconImage.IconColorProperty, new Binding ("Diary_Did_Smoke_Icon_Color"));
                header.Children.Add (smokeIcon);
                content.Children.Add (header);

                var body = new StackLayout { Padding = new Thickness (5, 0, 5, 5) };

                var desireRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                var desireLabel = new Label {
                    FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.Center
                };
                desireLabel.SetBinding (Label.TextProperty, new Binding ("Diary_Desire"));
                // The value comes from a static resource and is cast to double, so a missing key
                // or a resource of another type fails while the cell is being built.
                desireLabel.FontSize = ResourceValue ("FontSizeMoonNumber", desireLabel, Label.FontSizeProperty);
                desireLabel.TextColor = CoreColorValue ("TextColor", desireLabel, Label.TextColorProperty);
                desireRow.Children.Add (desireLabel);

                var desireText = new Forms9Patch.Label {
                    Lines = 0,
                    AutoFit = Forms9Patch.AutoFit.Width,
                    FontAttributes = FontAttributes.Bold,
                    VerticalTextAlignment = TextAlignment.Center
                };
                desireText.FontSize = ResourceValue ("FontSizeMoon", desireText, Label.FontSizeProperty);
                desireText.SetBinding (Label.TextProperty, new Binding ("Diary_Desire_Text"));
                desireText.TextColor = CoreColorValue ("TextColor", desireText, Label.TextColorProperty);
                desireRow.Children.Add (desireText);
                body.Children.Add (desireRow);

                var desireGrid = new Grid ();
                // The column definitions come from the item. The bar sits in column 0 and an empty
                // stack in column 1, so the bound widths decide how much of the row the bar fills.
                // For example, definitions of 3* and 7* give the bar 30 percent of the width.
                desireGrid.SetBinding (Grid.ColumnDefinitionsProperty, new Binding ("Diary_Desire_Column"));
                var desireBar = new BoxView ();
                desireBar.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("Diary_Desire_Color"));
                Grid.SetRow (desireBar, 0);
                Grid.SetColumn (desireBar, 0);
                // Resolved through the same provider path as the other theme values. The cast
                // throws InvalidCastException unless the extension returns a double.
                desireBar.HeightRequest = (double)ProvideValue (new CoreDoubleIdiom { Number = "5" }, desireBar, VisualElement.HeightRequestProperty);
                desireGrid.Children.Add (desireBar);
                var desireRest = new StackLayout ();
                Grid.SetRow (desireRest, 0);
                Grid.SetColumn (desireRest, 1);
                desireGrid.Children.Add (desireRest);
                body.Children.Add (desireGrid);

                var detailGrid = new Grid ();
                // There are five columns: three equal star columns for content, each followed by a
                // 1-unit absolute column for a separator. At a width W, each content column gets
                // (W - 2) / 3. For example, at W = 302 each gets 100.
                detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
                detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1) });
                detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
                detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1) });
                detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
                // The bracketed string is a property path on Translator.Instance, not text that is
                // shown. The second argument is the item property that supplies the body text.
                detailGrid.Children.Add (CreateColumn ("[Mood]", "Diary_Feelings_Text", 0));
                detailGrid.Children.Add (CreateSeparator (1));
                detailGrid.Children.Add (CreateColumn ("[Situation]", "Diary_What_Are_Y_Doing_Text", 2));
                detailGrid.Children.Add (CreateSeparator (3));
                detailGrid.Children.Add (CreateColumn ("[Handling]", "Diary_With_Whom_Are_Y_Text", 4));
                body.Children.Add (detailGrid);

                content.Children.Add (body);
                frame.Content = content;
                cell.Children.Add (frame);

                var footer = new StackLayout ();
                // A headless layout is only measured and arranged, with no native view of its own.
                // The footer's single child draws the 0.5-high gray rule below the frame.
                CompressedLayout.SetIsHeadless (footer, true);
                footer.Children.Add (new BoxView { Color = Color.Gray, HeightRequest = 0.5 });
                cell.Children.Add (footer);

                return cell;
            }

            /// <summary>
            /// Creates one detail column: a translated bold title above the item's text. It is
            /// placed in the given grid column of row 0.
            /// </summary>
            StackLayout CreateColumn (string titlePath, string textPath, int column) {
                var stack = new StackLayout {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness (0),
                    Padding = new Thickness (0)
                };
                Grid.SetRow (stack, 0);
                Grid.SetColumn (stack, column);

                var title = new Forms9Patch.Label {
                    Lines = 0,
                    AutoFit = Forms9Patch.AutoFit.Width,
                    Margin = new Thickness (3),
                    FontAttributes = FontAttributes.Bold
                };
                title.FontSize = CoreFontValue ("BaseFontSize15", title, Label.FontSizeProperty);
                // The explicit source overrides the cell's binding context, so only this label
                // reads from the translator while its sibling reads from the item.
                title.SetBinding (Label.TextProperty, new Binding (titlePath, source: Translator.Instance));
                title.TextColor = CoreColorValue ("TextColor", title, Label.TextColorProperty);
                stack.Children.Add (title);

                var text = new Label {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness (3, 0, 3, 3)
                };
                text.SetBinding (Label.TextProperty, new Binding (textPath));
                text.FontSize = ResourceValue ("FontSizeFealing", text, Label.FontSizeProperty);
                text.TextColor = CoreColorValue ("TextColor", text, Label.TextColorProperty);
                stack.Children.Add (text);

                return stack;
            }

            /// <summary>
            /// Static because it uses no builder state. The 1-wide box fills the 1-unit absolute
            /// column it is placed in.
            /// </summary>
            static BoxView CreateSeparator (int column) {
                var separator = new BoxView {
                    VerticalOptions = LayoutOptions.Fill,
                    WidthRequest = 1,
                    Color = Color.Gray
                };
                Grid.SetRow (separator, 0);
                Grid.SetColumn (separator, column);
                return separator;
            }

            /// <summary>
            /// The cast throws if CoreColor returns anything other than a Color for the given name.
            /// </summary>
            Color CoreColorValue (string name, object target, BindableProperty property) {
                return (Color)ProvideValue (new CoreColor { Property_Name = name }, target, property);
            }

            double CoreFontValue (string name, object target, BindableProperty property) {
                return (double)ProvideValue (new CoreFont { Property_Name = name }, target, property);
            }

            /// <summary>
            /// Looks up the key through StaticResourceExtension using the same target chain. The
            /// result must be a double, or the cast throws.
            /// </summary>
            double ResourceValue (string key, object target, BindableProperty property) {
                return (double)ProvideValue (new StaticResourceExtension { Key = key }, target, property);
            }

            /// <summary>
            /// Builds the target chain for an extension: the element first, then parentValues in
            /// their order. A SimpleValueTargetProvider over that chain is then exposed through a
            /// new XamlServiceProvider, mimicking what the XAML loader hands an extension.
            /// </summary>
            object ProvideValue (IMarkupExtension extension, object target, BindableProperty property) {
                var values = new object[parentValues.Length + 1];
                values[0] = target;
                // This copies every parent entry into positions 1 onward. With an empty
                // parentValues, the chain holds only the target.
                Array.Copy (parentValues, 0, values, 1, parentValues.Length);
                var valueTarget = new SimpleValueTargetProvider (values, property, null);
                var services = new XamlServiceProvider ();
                services.Add (typeof (IProvideValueTarget), valueTarget);
                // The same provider object answers both the target query and the reference query,
                // so extensions resolving either service see the same chain.
                services.Add (typeof (IReferenceProvider), valueTarget);
                return extension.ProvideValue (services);
            }
        }
    }
}
