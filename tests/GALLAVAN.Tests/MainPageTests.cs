/*
 * Checks the Home page: the smoke-free counter and money saved move while the main loop runs, the
 * next milestone follows the try's start date, and the attempt layer switches the current try. It
 * also checks that Remove ads answers unpaid. The last two tests call BackCalculator directly
 * after InProcess.Init and check its duration text and its forecast figures.
 */
using System;
using System.Text.RegularExpressions;
using GALLAVAN.ic_class;
using Xunit;

namespace GALLAVAN.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// Finds the element that carries the label and returns the text of the next numbered line.
        /// For example, "[4] Smokefree\n[5] 3s " gives "3s ".
        /// </summary>
        static string Line_After(string screen, string label) => Regex.Match(screen, @"\] " + Regex.Escape(label) + @"\n\[\d+\] (.*)").Groups[1].Value;

        [Fact]
        public void The_Counter_Runs_On_The_Main_Loop()
        {
            using var device = new Device(time_zone: "Asia/Tokyo");
            Data.First_Start(device, price: "6000");
            string before = device.Show();
            // The wait lets the main loop tick, so both figures must have changed between the two
            // screens.
            device.Send("wait 3");
            string after = device.Show();
            Assert.NotEqual(Line_After(before, "Smokefree"), Line_After(after, "Smokefree"));
            Assert.NotEqual(Line_After(before, "Money saved"), Line_After(after, "Money saved"));
            Assert.Matches(@"^\d+\.\d\d ¤$", Line_After(after, "Money saved"));
            // Counted from the start just saved, whatever the device's time zone (UTC+9 here).
            Assert.Matches(@"^(\d+m )?\d+s $", Line_After(after, "Smokefree"));
            // A random entry of the tip list, shown above the button that opens the list.
            string tip = Regex.Match(after, @"\] (.+)\n\[\d+\] \(button\) Read more tips").Groups[1].Value;
            device.Tap("(button) Read more tips");
            // A "\n" is appended so that a tip on the screen's last line still matches.
            Assert.Contains("] " + tip + "\n", device.Show() + "\n");
        }

        /// <summary>
        /// Each case starts the try days_ago days back and expects the next milestone not yet
        /// reached. For example, 3 days ago gives "4 Days" and 200 days ago gives "1 Year".
        /// </summary>
        [Theory]
        [InlineData(0, "1 Day")]
        [InlineData(3, "4 Days")]
        [InlineData(10, "2 Weeks")]
        [InlineData(17, "3 Weeks")]
        [InlineData(25, "1 Month")]
        [InlineData(40, "3 Months")]
        [InlineData(100, "6 Months")]
        [InlineData(200, "1 Year")]
        [InlineData(400, "5 Years")]
        public void The_Next_Milestone_Follows_The_Time_Smoke_Free(int days_ago, string milestone)
        {
            using var device = new Device();
            device.Show();
            // The second date element on the first-start form is the try's start date. It is set
            // before First_Start saves the form.
            device.Send("pick " + device.Find("(date)", 1) + " " + DateTime.Today.AddDays(-days_ago).ToString("yyyy-MM-dd"));
            Data.First_Start(device);
            // The wait lets the main page update its milestone once.
            device.Send("wait 1");
            Assert.Contains("] " + milestone + "\n", device.Show());
        }

        [Fact]
        public void The_Attempt_Layer_Switches_The_Current_Attempt()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Try");
            device.Tap("(button) Add new try");
            device.Type("(entry) 0", "12");
            device.Tap("(button) Save");
            device.Send("back");
            // Adding a new try cancels the old one, but Home still shows the new, active try.
            Assert.DoesNotContain("Try has canceled", device.Show());
            device.Tap("fas-exchange-alt");
            string layer = device.Show();
            Assert.Contains("-- layer", layer);
            // The element just before the "/ Canceled" label is the canceled try's row in the
            // layer.
            device.Send("tap " + (device.Find("/ Canceled") - 1));
            string main = device.Show();
            Assert.DoesNotContain("-- layer", main);
            Assert.Contains("Try has canceled", main);
        }

        [Fact]
        public void Remove_Ads_Answers_Unpaid_And_The_Banner_Stays()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Tap("(toolbar) Remove ads");
            string alert = device.Show();
            Assert.Contains("The purchase was not made.", alert);
            device.Send("answer Close");
            Assert.Contains("(toolbar) Remove ads", device.Show());
            device.Send("menu");
            Assert.Contains("(tap) Remove ads", device.Show());
        }

        [Fact]
        public void Range_Difference_Gives_The_Largest_Units_Up_To_The_Block_Limit()
        {
            InProcess.Init();
            // 90061 s is 1 day + 1 h + 1 min + 1 s. By default only three units are shown, so the
            // seconds are dropped; a limit of 10 keeps them.
            Assert.Equal("1d 1h 1m ", BackCalculator.Range_Difference(90061));
            Assert.Equal("1d 1h 1m 1s ", BackCalculator.Range_Difference(90061, 10));
            // 31536000 s is 365 days and 2592000 s is 30 days, so the result is one year and one
            // month.
            Assert.Equal("1Y 1M ", BackCalculator.Range_Difference(31536000 + 2592000, 10));
            Assert.Equal("", BackCalculator.Range_Difference(0));
        }

        [Fact]
        public void Calculate_Gives_The_Forecast_From_The_Smoking_Figures()
        {
            InProcess.Init();
            // The expected figures agree with 20 a day, 24 per box at 6.00, over 5 years. A week
            // is 140 cigarettes, and 140 / 24 × 6 = 35. Since the start there are 36,500
            // cigarettes, and 36500 / 24 × 6 = 9,125. The lifetimes match 10 minutes per
            // cigarette: 1400 min is 23h 20m.
            var figures = BackCalculator.Calculate(20, 24, 6.00, "€", 5);
            Assert.Equal("35 €", figures["Week_1_Amount"]);
            Assert.Equal("23h 20m ", figures["Week_1_Lifetime"]);
            Assert.Equal("1,825 €", figures["Year_1_Amount"]);
            Assert.Equal("36,500", figures["Since_Start_Smoking_Cigarettes"]);
            Assert.Equal("9,125 €", figures["Since_Start_Wasting_Money"]);
            Assert.Equal("8M 13d 11h ", figures["Since_Start_Wasting_Lifetime"]);
        }
    }
}
