/*
 * Builds, in code, the view tree for one diary entry: a tappable vertical cell holding a white
 * rounded frame with a header (bound date and smoke icon), a desire row with a proportional
 * colored bar, and a three-column grid of mood, situation and handling texts. LoadDataTemplate
 * assembles the tree and calls CreateDetailColumn and CreateSeparator to fill the grid. It calls
 * FindFontSize and ProvideCoreValue for sizes and colors. The root field must be set before
 * LoadDataTemplate runs, because the tap handler and the font lookups read it. The entry bindings
 * use relative paths, so their values come from the binding context the cell receives.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CoreWSM.helper;
using CoreWSM.render;
using GALLAVAN.ic_helper;
using EasyCalendarControl;
using Forms9Patch;

namespace GALLAVAN.ic_page
{
    public partial class pageDiary_Calendar : Xamarin.Forms.ContentPage
    {
        private sealed partial class DiaryItemTemplate
        {
            /// <summary>
            /// The owning page. It must be assigned before LoadDataTemplate, because the tap
            /// subscription and FindFontSize dereference it and would throw NullReferenceException
            /// if it were null.
            /// </summary>
            internal pageDiary_Calendar root;
            internal object LoadDataTemplate()
            {
                Xamarin.Forms.StackLayout cell = new Xamarin.Forms.StackLayout();
                // Each call creates its own name scope on the cell, so every built cell registers
                // "Item" separately and the names don't clash.
                Xamarin.Forms.Internals.NameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
                cell.Orientation = StackOrientation.Vertical;

                Xamarin.Forms.TapGestureRecognizer tap = new Xamarin.Forms.TapGestureRecognizer();
                // Every tap on the cell raises the page's OnDiarySelected, with the cell as
                // sender.
                tap.Tapped += root.OnDiarySelected;
                cell.GestureRecognizers.Add(tap);

                Xamarin.Forms.Frame frame = new Xamarin.Forms.Frame();
                frame.Margin = new Thickness(5d);
                frame.Padding = new Thickness(0d);
                frame.CornerRadius = 3f;
                // Clipping keeps the children inside the frame's rounded corners.
                frame.IsClippedToBounds = true;
                frame.BackgroundColor = Color.White;
                frame.HasShadow = false;

                Xamarin.Forms.StackLayout item = new Xamarin.Forms.StackLayout();
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("Item", item);
                // A freshly created StackLayout has no StyleId, so this always ends up as "Item"
                // here.
                if (item.StyleId == null)
                {
                    item.StyleId = "Item";
                }
                item.Orientation = StackOrientation.Vertical;

                Xamarin.Forms.StackLayout header = new Xamarin.Forms.StackLayout();
                header.Orientation = StackOrientation.Horizontal;
                header.Margin = new Thickness(0d);
                header.Padding = new Thickness(10d);

                Xamarin.Forms.Label dateLabel = new Xamarin.Forms.Label();
                dateLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "Diary_Insert_DateTime_Local");
                dateLabel.FontAttributes = FontAttributes.Bold;
                // ProvideCoreValue evaluates the markup extension once, at build time, and assigns
                // the resulting value directly.
                dateLabel.TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
                dateLabel.FontSize = ProvideCoreValue<double>(new CoreFont { Property_Name = "BaseFontSize18" });
                dateLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                header.Children.Add(dateLabel);

                IconImage smokeIcon = new IconImage();
                smokeIcon.SetBinding(IconImage.IconProperty, "Diary_Did_Smoke_Icon");
                smokeIcon.HeightRequest = ProvideCoreValue<double>(new CoreFont { Property_Name = "MenuIconWidth" });
                smokeIcon.WidthRequest = ProvideCoreValue<double>(new CoreFont { Property_Name = "MenuIconWidth" });
                smokeIcon.SetBinding(IconImage.IconColorProperty, "Diary_Did_Smoke_Icon_Color");
                // EndAndExpand pushes the icon to the right end of the header, opposite the date
                // label.
                smokeIcon.HorizontalOptions = LayoutOptions.EndAndExpand;
                smokeIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
                header.Children.Add(smokeIcon);
                item.Children.Add(header);

                Xamarin.Forms.StackLayout body = new Xamarin.Forms.StackLayout();
                body.Padding = new Thickness(5d, 0d, 5d, 5d);

                Xamarin.Forms.StackLayout desireRow = new Xamarin.Forms.StackLayout();
                desireRow.Orientation = StackOrientation.Horizontal;

                Xamarin.Forms.Label desireLabel = new Xamarin.Forms.Label();
                desireLabel.SetBinding(Xamarin.Forms.Label.TextProperty, "Diary_Desire");
                // FindFontSize checks the page's resources before the application's.
                desireLabel.FontSize = FindFontSize("FontSizeMoonNumber");
                desireLabel.TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
                desireLabel.FontAttributes = FontAttributes.Bold;
                desireLabel.VerticalTextAlignment = TextAlignment.Center;
                desireRow.Children.Add(desireLabel);

                Forms9Patch.Label desireText = new Forms9Patch.Label();
                desireText.Lines = 0;
                desireText.AutoFit = Forms9Patch.AutoFit.Width;
                ((Xamarin.Forms.Label)desireText).FontSize = FindFontSize("FontSizeMoon");
                desireText.SetBinding(Xamarin.Forms.Label.TextProperty, "Diary_Desire_Text");
                ((Xamarin.Forms.Label)desireText).TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
                desireText.FontAttributes = FontAttributes.Bold;
                desireText.VerticalTextAlignment = TextAlignment.Center;
                desireRow.Children.Add(desireText);
                body.Children.Add(desireRow);

                Xamarin.Forms.Grid desireBar = new Xamarin.Forms.Grid();
                // The entry supplies the column definitions, and so the split of the bar. The fill
                // sits in column 0 and an empty stack sits in column 1. For example, star widths
                // of 7 and 3 make the colored part cover 70% of the width.
                desireBar.SetBinding(Xamarin.Forms.Grid.ColumnDefinitionsProperty, "Diary_Desire_Column");

                Xamarin.Forms.BoxView desireFill = new Xamarin.Forms.BoxView();
                desireFill.SetBinding(VisualElement.BackgroundColorProperty, "Diary_Desire_Color");
                Xamarin.Forms.Grid.SetRow(desireFill, 0);
                Xamarin.Forms.Grid.SetColumn(desireFill, 0);
                desireFill.HeightRequest = ProvideCoreValue<double>(new CoreDoubleIdiom { Number = "5" });
                desireBar.Children.Add(desireFill);

                // A placeholder in column 1 with no content or color, so that part of the bar
                // stays uncolored.
                Xamarin.Forms.StackLayout desireRest = new Xamarin.Forms.StackLayout();
                Xamarin.Forms.Grid.SetRow(desireRest, 0);
                Xamarin.Forms.Grid.SetColumn(desireRest, 1);
                desireBar.Children.Add(desireRest);
                body.Children.Add(desireBar);

                Xamarin.Forms.Grid details = new Xamarin.Forms.Grid();
                // The three star columns share equally whatever width is left after the two 1-unit
                // separator columns and the grid's spacing.
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                // These column indices must match the definitions above: text goes in columns 0, 2
                // and 4, and separators go in the 1-unit columns 1 and 3.
                details.Children.Add(CreateDetailColumn("[Mood]", "Diary_Feelings_Text", 0));
                details.Children.Add(CreateSeparator(1));
                details.Children.Add(CreateDetailColumn("[Situation]", "Diary_What_Are_Y_Doing_Text", 2));
                details.Children.Add(CreateSeparator(3));
                details.Children.Add(CreateDetailColumn("[Handling]", "Diary_With_Whom_Are_Y_Text", 4));
                body.Children.Add(details);
                item.Children.Add(body);

                frame.Content = item;
                cell.Children.Add(frame);
                return cell;
            }

            /// <summary>
            /// Builds one titled text block placed in the given column of row 0. Its title is
            /// localized through titleKey, and its body is bound to textPath on the entry.
            /// </summary>
            private Xamarin.Forms.StackLayout CreateDetailColumn(string titleKey, string textPath, int column)
            {
                Xamarin.Forms.StackLayout detail = new Xamarin.Forms.StackLayout();
                detail.Orientation = StackOrientation.Vertical;
                detail.VerticalOptions = LayoutOptions.StartAndExpand;
                detail.Margin = new Thickness(0d);
                detail.Padding = new Thickness(0d);
                Xamarin.Forms.Grid.SetRow(detail, 0);
                Xamarin.Forms.Grid.SetColumn(detail, column);

                Forms9Patch.Label title = new Forms9Patch.Label();
                title.Lines = 0;
                title.AutoFit = Forms9Patch.AutoFit.Width;
                ((Xamarin.Forms.Label)title).FontSize = ProvideCoreValue<double>(new CoreFont { Property_Name = "BaseFontSize15" });
                // The bracketed key is an indexer path on Translator.Instance. For example,
                // "[Mood]" looks up the key Mood in the translator rather than reading a property
                // of the diary entry.
                title.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(titleKey, source: Translator.Instance));
                title.Margin = new Thickness(3d);
                ((Xamarin.Forms.Label)title).TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
                title.FontAttributes = FontAttributes.Bold;
                detail.Children.Add(title);

                Xamarin.Forms.Label text = new Xamarin.Forms.Label();
                // This binding is relative, so the text comes from the cell's binding context,
                // unlike the title.
                text.SetBinding(Xamarin.Forms.Label.TextProperty, textPath);
                text.HorizontalOptions = LayoutOptions.FillAndExpand;
                text.FontSize = FindFontSize("FontSizeFealing");
                text.Margin = new Thickness(3d, 0d, 3d, 3d);
                text.TextColor = ProvideCoreValue<Color>(new CoreColor { Property_Name = "TextColor" });
                detail.Children.Add(text);

                return detail;
            }

            /// <summary>
            /// Produces a thin gray vertical line for a 1-unit column. It holds no state, hence
            /// static.
            /// </summary>
            private static Xamarin.Forms.BoxView CreateSeparator(int column)
            {
                Xamarin.Forms.BoxView separator = new Xamarin.Forms.BoxView();
                Xamarin.Forms.Grid.SetRow(separator, 0);
                Xamarin.Forms.Grid.SetColumn(separator, column);
                // Fill stretches the line to the full height of the row, which is set by the
                // tallest detail column.
                separator.VerticalOptions = LayoutOptions.Fill;
                separator.WidthRequest = 1d;
                separator.Color = Color.Gray;
                return separator;
            }

            private static T ProvideCoreValue<T>(IMarkupExtension extension)
            {
                // The extension receives a null service provider. The cast to T throws
                // InvalidCastException if the extension returns another type, for example a boxed
                // int requested as double.
                return (T)extension.ProvideValue(null);
            }

            /// <summary>
            /// Resolves a font size by key. Page resources win over application resources when both
            /// define it.
            /// </summary>
            private double FindFontSize(string key)
            {
                object value;
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    // The stored value must be a boxed double; any other type makes this cast
                    // throw.
                    return (double)value;
                }
                // The Application indexer throws KeyNotFoundException if the key is absent there
                // too, so every key used must exist at one of the two levels.
                return (double)Application.Current.Resources[key];
            }
        }
    }
}
