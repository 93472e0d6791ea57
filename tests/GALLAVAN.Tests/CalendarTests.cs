/*
 * Adds two diary entries through the Diary page, one today with the smoking switch turned on and
 * one in the previous month without it. It then checks that the Diary calendar marks each day in
 * its own month and lists only that month's entries, and that the previous-month button switches
 * both the grid and the list.
 */
using System;
using System.Globalization;
using Xunit;

namespace GALLAVAN.Tests
{
    public class CalendarTests
    {
        [Fact]
        public void The_Month_Marks_Each_Diary_Day_With_Its_Desire_Colour_And_The_Month_Buttons_Change_The_List()
        {
            using var device = new Device();
            Data.First_Start(device);
            // The first of this month, moved back one month and then forward 4 days, is the 5th of
            // the previous month, a day every month has and one that never falls in the current
            // month.
            DateTime last_month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1).AddDays(4);
            foreach (var (day, smoked) in new[] { (DateTime.Today, true), (last_month, false) })
            {
                device.Send("menu");
                device.Tap("(tap) Diary");
                device.Tap("(toolbar) +");
                device.Show();
                device.Send("pick " + device.Find("(slider)") + " 4");
                device.Send("pick " + device.Find("(date)") + " " + day.ToString("yyyy-MM-dd"));
                if (smoked) device.Tap("(switch) off");
                device.Tap("Feeling bored");
                device.Tap("Doing tea");
                device.Tap("Whom family");
                device.Tap("(button) Diary entry add now");
            }
            device.Send("menu");
            device.Tap("(tap) Diary calendar");
            string month = device.Show();
            Assert.Contains(DateTime.Today.ToString("MMMM yyyy", CultureInfo.InvariantCulture), month);
            // A marked cell prints its day and then the marker's colour hex, with the icon name
            // only for the entry that had the smoking switch on; the leading "] " anchors the
            // match right after an element's bracketed screen number.
            Assert.Contains("] " + DateTime.Today.Day + " [#FFF44336 fas-smoking]", month);
            // Entries are listed by their "dd.MM.yyyy " date, and only those of the shown month
            // appear.
            Assert.Contains("] " + DateTime.Today.ToString("dd.MM.yyyy "), month);
            Assert.DoesNotContain("] " + last_month.ToString("dd.MM.yyyy "), month);

            device.Tap("(button) <");
            string before = device.Show();
            Assert.Contains(last_month.ToString("MMMM yyyy", CultureInfo.InvariantCulture), before);
            Assert.Contains("] " + last_month.Day + " [#FFF44336]", before);
            Assert.Contains("] " + last_month.ToString("dd.MM.yyyy "), before);
            Assert.DoesNotContain("] " + DateTime.Today.ToString("dd.MM.yyyy "), before);

            // Tapping a listed entry of the shown month must open that entry's page.
            device.Tap(last_month.ToString("dd.MM.yyyy "));
            Assert.StartsWith("== Diary entry ==", device.Show());
        }
    }
}
