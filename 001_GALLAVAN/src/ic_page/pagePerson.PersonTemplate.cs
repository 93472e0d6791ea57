/*
 * Builds, in code, the view for one person entry: a vertical stack with a header row (picture and
 * name), a two-row grid of captioned badges for birth date and zodiac sign, and a one-unit
 * separator line. LoadDataTemplate creates a new tree of controls on each call, and each call
 * attaches a fresh tap recognizer that forwards taps to the owning page's OnPersonSelected
 * handler. Person values come through string binding paths resolved against whatever binding
 * context the returned layout receives, while captions bind to the Translator singleton and styles
 * come from dynamic resource keys. Numeric sizes pass through markup extensions via ProvideDouble.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GALLAVAN.ic_page {
    public partial class pagePerson : global::Xamarin.Forms.ContentPage {

        private sealed partial class PersonTemplate {
            /// <summary>
            /// Owning page; it must be assigned before LoadDataTemplate runs, because the tap
            /// handler is read from it and a null value throws NullReferenceException at the
            /// subscription.
            /// </summary>
            internal pagePerson root;
            internal object[] parentValues;
            /// <summary>
            /// Returns the outer StackLayout typed as object. Nothing is cached, so every call
            /// yields its own controls and its own gesture recognizer.
            /// </summary>
            internal object LoadDataTemplate() {
                var personLayout = new StackLayout {
                    Orientation = StackOrientation.Vertical
                };
                var tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += root.OnPersonSelected;
                personLayout.GestureRecognizers.Add(tapGesture);

                var headerLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal
                };

                var picture = new global::CoreWSM.helper.PictureView();
                picture.SetValue(global::CoreWSM.helper.PictureView.FullColorProperty, Color.FromRgba(57, 120, 142, 255));
                picture.SetBinding(global::CoreWSM.helper.PictureView.ImageSourceProperty, "Person_Picture_ImageSource");
                // The size comes from the CoreDoubleIdiom extension's result for the string 40,
                // not from a literal, so the value used is whatever that extension yields.
                picture.Size = ProvideDouble(new global::CoreWSM.render.CoreDoubleIdiom {
                    Number = "40"
                });
                headerLayout.Children.Add(picture);

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Person_Name");
                // Font size is looked up by property name through CoreFont, and the name
                // FontSizeMenuHeight is passed as it stands.
                nameLabel.FontSize = ProvideDouble(new global::CoreWSM.render.CoreFont {
                    Property_Name = "FontSizeMenuHeight"
                });
                // A dynamic resource keeps the style tied to the key, so replacing that resource
                // later restyles the label. CenterAndExpand then centers the name vertically
                // beside the picture.
                nameLabel.SetDynamicResource(VisualElement.StyleProperty, "List_Label_Title");
                nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                headerLayout.Children.Add(nameLabel);
                personLayout.Children.Add(headerLayout);

                var detailLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal
                };

                // Two star columns split the width 40:60, so a 300-unit-wide grid with zero column
                // spacing gives captions 120 and badges 180. Both rows are Auto and take the
                // height of their tallest child, and RowSpacing 0 stacks them with no gap.
                var detailGrid = new Grid {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0
                };
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition {
                    Width = new GridLength(40, GridUnitType.Star)
                });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition {
                    Width = new GridLength(60, GridUnitType.Star)
                });
                detailGrid.RowDefinitions.Add(new RowDefinition {
                    Height = GridLength.Auto
                });
                detailGrid.RowDefinitions.Add(new RowDefinition {
                    Height = GridLength.Auto
                });

                var birthdayCaption = new Label();
                // The caption binds to the indexer with key Birthday on Translator.Instance as an
                // explicit source, so it does not depend on the item's binding context.
                birthdayCaption.SetBinding(Label.TextProperty, new Binding("[Birthday]", source: global::CoreWSM.helper.Translator.Instance));
                birthdayCaption.SetDynamicResource(VisualElement.StyleProperty, "List_Label_Left");
                Grid.SetRow(birthdayCaption, 0);
                Grid.SetColumn(birthdayCaption, 0);
                detailGrid.Children.Add(birthdayCaption);

                // EndAndExpand pushes the badge frame to the right end of column 1 instead of
                // stretching it across the cell.
                var birthdayFrame = new Frame {
                    BackgroundColor = Color.FromRgba(6, 157, 191, 255),
                    HasShadow = false,
                    CornerRadius = 3,
                    Padding = new Thickness(4),
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                Grid.SetRow(birthdayFrame, 0);
                Grid.SetColumn(birthdayFrame, 1);

                var birthdayLabel = new Label {
                    TextColor = Color.FromRgba(242, 242, 242, 255)
                };
                birthdayLabel.SetBinding(Label.TextProperty, "Person_Birth_Date_Text");
                birthdayLabel.FontSize = ProvideDouble(new global::CoreWSM.render.CoreFont {
                    Property_Name = "BaseFontSize15"
                });
                birthdayLabel.FontAttributes = FontAttributes.Bold;
                birthdayFrame.Content = birthdayLabel;
                detailGrid.Children.Add(birthdayFrame);

                var zodiacCaption = new Label();
                zodiacCaption.SetBinding(Label.TextProperty, new Binding("[Zodiac]", source: global::CoreWSM.helper.Translator.Instance));
                zodiacCaption.SetDynamicResource(VisualElement.StyleProperty, "List_Label_Left");
                Grid.SetRow(zodiacCaption, 1);
                Grid.SetColumn(zodiacCaption, 0);
                detailGrid.Children.Add(zodiacCaption);

                var zodiacFrame = new Frame {
                    BackgroundColor = Color.FromRgba(242, 73, 73, 255),
                    HasShadow = false,
                    CornerRadius = 3,
                    Padding = new Thickness(4),
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                Grid.SetRow(zodiacFrame, 1);
                Grid.SetColumn(zodiacFrame, 1);

                // Icon and text sit side by side inside the zodiac badge. Zero padding leaves the
                // frame's 4-unit padding as the only inset.
                var zodiacLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0)
                };

                var zodiacIcon = new global::CoreWSM.helper.IconLabel();
                zodiacIcon.SetBinding(Label.TextProperty, "Person_Birth_Date_Zodiac_Icon");
                // Icon font size goes through CoreDoubleIdiom with the string 10, in the same way
                // as the picture size.
                zodiacIcon.FontSize = ProvideDouble(new global::CoreWSM.render.CoreDoubleIdiom {
                    Number = "10"
                });
                zodiacIcon.TextColor = Color.FromRgba(242, 242, 242, 255);
                zodiacIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
                zodiacLayout.Children.Add(zodiacIcon);

                var zodiacLabel = new Label();
                zodiacLabel.SetBinding(Label.TextProperty, "Person_Birth_Date_Zodiac");
                zodiacLabel.TextColor = Color.FromRgba(242, 242, 242, 255);
                zodiacLabel.FontSize = ProvideDouble(new global::CoreWSM.render.CoreFont {
                    Property_Name = "BaseFontSize15"
                });
                zodiacLabel.FontAttributes = FontAttributes.Bold;
                zodiacLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                zodiacLayout.Children.Add(zodiacLabel);

                zodiacFrame.Content = zodiacLayout;
                detailGrid.Children.Add(zodiacFrame);

                detailLayout.Children.Add(detailGrid);
                personLayout.Children.Add(detailLayout);

                // A 1-unit black BoxView closes each entry, drawing a line between consecutive
                // items.
                var separator = new BoxView {
                    HeightRequest = 1,
                    BackgroundColor = Color.Black,
                    VerticalOptions = LayoutOptions.End
                };
                personLayout.Children.Add(separator);

                return personLayout;
            }

            /// <summary>
            /// Calls ProvideValue with a null service provider and unboxes the result as double. A
            /// null result, or any other boxed type including int, throws at the cast.
            /// </summary>
            private static double ProvideDouble(IMarkupExtension extension) {
                return (double)extension.ProvideValue(null);
            }
        }
    }
}
