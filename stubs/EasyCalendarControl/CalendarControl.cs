// Stand-in for EasyCalendarControl (not served): a month grid of day cells; marked days take their marker's colour
// and icon, with the month title and previous/next month buttons that change Date and raise DateChanged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace EasyCalendarControl
{
    public class Calendar_Date_Marker_Item
    {
        public Color BackgroundColor { get; set; }
        public DateTime Date { get; set; }
        public string Icon { get; set; }
    }

    public class Calendar_Date_Marker_List : List<Calendar_Date_Marker_Item> { }

    public class CalendarControl : ContentView
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(CalendarControl), DateTime.Today, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CalendarControl)b).Build());
        public static readonly BindableProperty Date_Marker_ListProperty = BindableProperty.Create(nameof(Date_Marker_List), typeof(Calendar_Date_Marker_List), typeof(CalendarControl),
            propertyChanged: (b, o, n) => ((CalendarControl)b).Build());
        public static readonly BindableProperty ShowMonthHeaderProperty = BindableProperty.Create(nameof(ShowMonthHeader), typeof(bool), typeof(CalendarControl), true,
            propertyChanged: (b, o, n) => ((CalendarControl)b).Build());
        public static readonly BindableProperty MonthCanChangeProperty = BindableProperty.Create(nameof(MonthCanChange), typeof(bool), typeof(CalendarControl), false,
            propertyChanged: (b, o, n) => ((CalendarControl)b).Build());
        public static readonly BindableProperty WithIconProperty = BindableProperty.Create(nameof(WithIcon), typeof(bool), typeof(CalendarControl), false,
            propertyChanged: (b, o, n) => ((CalendarControl)b).Build());

        public event EventHandler DateChanged;

        public DateTime Date { get => (DateTime)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        public Calendar_Date_Marker_List Date_Marker_List { get => (Calendar_Date_Marker_List)GetValue(Date_Marker_ListProperty); set => SetValue(Date_Marker_ListProperty, value); }
        public bool ShowMonthHeader { get => (bool)GetValue(ShowMonthHeaderProperty); set => SetValue(ShowMonthHeaderProperty, value); }
        public bool MonthCanChange { get => (bool)GetValue(MonthCanChangeProperty); set => SetValue(MonthCanChangeProperty, value); }
        public bool WithIcon { get => (bool)GetValue(WithIconProperty); set => SetValue(WithIconProperty, value); }

        public CalendarControl() { Build(); }

        void Change_Month(int Months)
        {
            Date = new DateTime(Date.Year, Date.Month, 1).AddMonths(Months);
            DateChanged?.Invoke(this, EventArgs.Empty);
        }

        void Build()
        {
            var grid = new Grid { ColumnSpacing = 1, RowSpacing = 1 };
            for (int c = 0; c < 7; c++) grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var header = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (MonthCanChange)
            {
                var previous = new Button { Text = "<" };
                previous.Clicked += (s, e) => Change_Month(-1);
                header.Children.Add(previous);
            }
            if (ShowMonthHeader) header.Children.Add(new Label { Text = Date.ToString("MMMM yyyy", CultureInfo.InvariantCulture), HorizontalOptions = LayoutOptions.CenterAndExpand });
            if (MonthCanChange)
            {
                var next = new Button { Text = ">" };
                next.Clicked += (s, e) => Change_Month(1);
                header.Children.Add(next);
            }
            var first = new DateTime(Date.Year, Date.Month, 1);
            int offset = ((int)first.DayOfWeek + 6) % 7; // weeks start on Monday
            for (int day = 1; day <= DateTime.DaysInMonth(first.Year, first.Month); day++)
            {
                int cell = offset + day - 1;
                var marker = Date_Marker_List?.LastOrDefault(m => m.Date.Date == first.AddDays(day - 1));
                string text = day.ToString();
                // The day's text carries the marker's colour as a hex string and, with WithIcon,
                // its icon name in brackets, as in "5 [#FFF44336 fas-smoking]", which is what the
                // tests read; the real control shows these as a coloured cell and an icon, not as
                // text.
                if (marker != null) text += " [" + marker.BackgroundColor.ToHex() + (WithIcon && !string.IsNullOrEmpty(marker.Icon) ? " " + marker.Icon : "") + "]";
                grid.Children.Add(new Label { Text = text, BackgroundColor = marker?.BackgroundColor ?? Color.Default, HorizontalTextAlignment = TextAlignment.Center }, cell % 7, cell / 7);
            }
            Content = new StackLayout { Children = { header, grid } };
        }
    }
}

namespace EasyCalendarControl.Models
{
    public static class DateMarker { }
}
