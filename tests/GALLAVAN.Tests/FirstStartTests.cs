/*
 * Covers the first-start form. Saving it stores one person and one active try, opens Home with the
 * full menu, and a second Device on the same data folder skips the form. Invalid input gives one
 * alert that lists every error, the form stays open and nothing is stored.
 */
using Xunit;

namespace GALLAVAN.Tests
{
    public class FirstStartTests
    {
        [Fact]
        public void Saving_The_Form_Stores_Person_And_Try_And_Opens_The_Main_Page_With_Its_Menu()
        {
            using (var device = new Device())
            {
                // First_Start fills and saves the form with a default name and a box price of 6,
                // as the queries below show.
                Data.First_Start(device);
                string main = device.Show();
                Assert.StartsWith("== Home ==", main);
                Assert.Contains("Ann", main);
                Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from person_list where Person_Name=?", "Ann"));
                Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from try_list where Try_Price_Per_Box=6 and Try_Status='Active'"));
                Assert.Equal("35 ¤", Data.Scalar<string>(device, "select Try_Calculate_1_Week_Amount from try_list"));
                device.Send("menu");
                string menu = device.Show();
                foreach (string entry in new[] { "Home", "Diary", "Diary calendar", "Try", "Person", "Tips", "Settings", "Notifications", "Rating", "Share", "Website", "Facebook", "Contact", "Impress" })
                    Assert.Contains("(tap) " + entry, menu);
                // The tap's reply reports the link it opened, so the link can be checked without a
                // browser.
                Assert.Contains("opened https://www.app-project.example/", device.Tap("Website"));

                // A second start on the same data opens the main page directly.
                using var again = new Device(device.Data);
                Assert.StartsWith("== Home ==", again.Show());
            }
        }

        [Fact]
        public void Empty_Name_And_No_Cigarettes_Give_One_Dialog_And_Store_Nothing()
        {
            using var device = new Device();
            // Entries are addressed by their current text: the empty price field shows 0, and the
            // cigarettes-per-day field shows 20 until it is typed over with 0.
            device.Type("(entry) 0", "6");
            device.Type("(entry) 20", "0");
            device.Tap("Try start button");
            string screen = device.Show();
            Assert.Contains("-- alert", screen);
            // Removing "\r" lets the two-line check pass whatever line ending the alert uses.
            Assert.Contains("Error person name missing\nError try cigarettes used per day missing", screen.Replace("\r", ""));
            device.Send("answer Close");
            Assert.Contains("Start in smoke free life", device.Show());
            Assert.Equal(0, Data.Scalar<int>(device, "select count(*) from person_list"));

            // A count that is not a number is refused the same way; its plus button counts from 0.
            device.Type("(entry) <>", "Ann");
            device.Type("(entry) 0", "abc");
            device.Tap("Try start button");
            Assert.Contains("Error try cigarettes used per day missing", device.Show());
            device.Send("answer Close");
            Assert.Equal(0, Data.Scalar<int>(device, "select count(*) from person_list"));
            device.Show();
            // The element that follows the entry is its plus button. Since "abc" is not a number,
            // the plus starts from 0 and the field shows 1.
            Assert.Equal("tapped far-plus-square", device.Send("tap " + (device.Find("(entry) abc") + 1)));
            Assert.Contains("(entry) 1\n", device.Show());
        }
    }
}
