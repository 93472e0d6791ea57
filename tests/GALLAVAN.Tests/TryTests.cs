using System.Linq;
using Xunit;

namespace GALLAVAN.Tests
{
    public class TryTests
    {
        static Device Try_Page()
        {
            var device = new Device();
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
            device.Type("(entry) 0", "12");
            device.Type("(entry) 5", "10");
            device.Tap("(button) Save");
            Assert.Equal(2, Data.Scalar<int>(device, "select count(*) from try_list"));
            Assert.Equal("Canceled", Data.Scalar<string>(device, "select Try_Status from try_list where Try_ID=1"));
            Assert.Equal("70 ¤", Data.Scalar<string>(device, "select Try_Calculate_1_Week_Amount from try_list where Try_ID=2"));
            Assert.Equal("36,500 ¤", Data.Scalar<string>(device, "select Try_Calculate_Since_Start_Wasting_Money from try_list where Try_ID=2"));
            Assert.Contains("Try canceled", device.Show());
            device.Tap("(button) Add new try");
            Assert.Contains("(button) Save", device.Show());
        }

        [Fact]
        public void An_Active_Try_Is_Edited_Then_Canceled_Through_The_Layer_Then_Deleted_After_Yes()
        {
            using var device = Try_Page();
            device.Tap("(tap)");
            device.Type("(entry) 20", "30");
            device.Tap("(button) Save");
            Assert.Equal(30, Data.Scalar<int>(device, "select Try_Cigarettes_Used_Per_Day from try_list where Try_ID=1"));

            device.Tap("(tap)");
            device.Tap("(button) Try cancel");
            Assert.Contains("-- layer", device.Show());
            device.Tap("(button) Try cancel");
            Assert.Equal("Canceled", Data.Scalar<string>(device, "select Try_Status from try_list where Try_ID=1"));

            device.Tap("(tap)");
            Assert.Contains("-- alert", device.Show());
            device.Send("answer Yes");
            Assert.Equal("Delete", Data.Scalar<string>(device, "select Try_Status_For_Server from try_list where Try_ID=1"));
            Assert.DoesNotContain("(tap)", device.Show());
        }

        [Fact]
        public void A_Missing_Price_Gives_The_Error_Dialog_And_Stores_Nothing()
        {
            using var device = Try_Page();
            device.Tap("(button) Add new try");
            device.Tap("(button) Save");
            string alert = device.Show();
            Assert.Contains("Error try price per box missing", alert);
            Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from try_list"));
        }
    }
}
