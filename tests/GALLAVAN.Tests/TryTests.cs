/*
 * Drives the Try page after a first start. A new try is stored with its forecast and cancels the
 * person's other try. An active try is edited in the device's time zone, canceled through the
 * layer and then deleted, and a missing price stores nothing.
 */
using System;
using System.Linq;
using Xunit;

namespace GALLAVAN.Tests
{
    public class TryTests
    {
        static Device Try_Page(string time_zone = null)
        {
            var device = new Device(time_zone: time_zone);
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Try");
            return device;
        }

        [Fact]
        public void A_New_Try_Is_Stored_With_Its_Forecast_And_Cancels_The_Persons_Other_Try()
        {
            using var device = Try_Page();
            device.Tap("(button) Add new try");
            // Fields are addressed by their current text: a price of 12 and 10 years. At 20 a day
            // and 24 per box, a week is 140 / 24 × 12 = 70, and since the start 73,000 / 24 × 12 =
            // 36,500.
            device.Type("(entry) 0", "12");
            device.Type("(entry) 5", "10");
            device.Tap("(button) Save");
            Assert.Equal(2, Data.Scalar<int>(device, "select count(*) from try_list"));
            // The first-start try is canceled rather than deleted.
            Assert.Equal("Canceled", Data.Scalar<string>(device, "select Try_Status from try_list where Try_ID=1"));
            Assert.Equal("70 ¤", Data.Scalar<string>(device, "select Try_Calculate_1_Week_Amount from try_list where Try_ID=2"));
            Assert.Equal("36,500 ¤", Data.Scalar<string>(device, "select Try_Calculate_Since_Start_Wasting_Money from try_list where Try_ID=2"));
            Assert.Contains("Try canceled", device.Show());
            // The active try's form is open when the canceled one is tapped and not deleted; a save
            // then goes to the canceled try and leaves the person's active one as it is.
            device.Tap("(tap)");
            device.Tap("(tap)", 1);
            device.Send("answer No");
            device.Tap("(button) Save");
            Assert.Equal("Active", Data.Scalar<string>(device, "select Try_Status from try_list where Try_ID=2"));
            device.Tap("(button) Add new try");
            Assert.Contains("(button) Save", device.Show());
        }

        [Fact]
        public void An_Active_Try_Is_Edited_Then_Canceled_Through_The_Layer_Then_Deleted_After_Yes()
        {
            using var device = Try_Page("Asia/Tokyo");
            device.Tap("(tap)");
            device.Type("(entry) 20", "30");
            device.Send("pick " + device.Find("(date)") + " 2025-06-01");
            device.Send("pick " + device.Find("(time)") + " 08:30");
            device.Tap("(button) Save");
            Assert.Equal(30, Data.Scalar<int>(device, "select Try_Cigarettes_Used_Per_Day from try_list where Try_ID=1"));
            // The start is stored in UTC and shown in the device's time (UTC+9).
            Assert.Equal("2025-05-31 23:30", new DateTime(Data.Scalar<long>(device, "select Try_Started_DateTime from try_list where Try_ID=1")).ToString("yyyy-MM-dd HH:mm"));

            device.Tap("(tap)");
            string form = device.Show();
            Assert.Contains("(date) 2025-06-01", form);
            Assert.Contains("(time) 08:30", form);
            // The first tap opens a layer, and the same button inside it confirms the
            // cancellation.
            device.Tap("(button) Try cancel");
            Assert.Contains("-- layer", device.Show());
            device.Tap("(button) Try cancel");
            Assert.Equal("Canceled", Data.Scalar<string>(device, "select Try_Status from try_list where Try_ID=1"));

            // Tapping a canceled try asks whether to delete it instead of opening the form.
            device.Tap("(tap)");
            Assert.Contains("-- alert", device.Show());
            device.Send("answer Yes");
            Assert.Equal("Delete", Data.Scalar<string>(device, "select Try_Status_For_Server from try_list where Try_ID=1"));
            Assert.DoesNotContain("(tap)", device.Show());

            // With no try left, the diary's add button gives the advice.
            device.Send("menu");
            device.Tap("(tap) Diary");
            device.Tap("(toolbar) +");
            Assert.Contains("Try is canceled advice", device.Show());
        }

        [Fact]
        public void A_Missing_Price_Gives_The_Error_Dialog_And_Stores_Nothing()
        {
            using var device = Try_Page();
            device.Tap("(button) Add new try");
            device.Tap("(button) Save");
            string alert = device.Show();
            Assert.Contains("Error try price per box missing", alert);
            // Only the first-start try is in try_list.
            Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from try_list"));
        }
    }
}
