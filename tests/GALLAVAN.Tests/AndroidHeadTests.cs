using Xunit;

namespace GALLAVAN.Tests
{
    public class AndroidHeadTests
    {
        [Fact]
        public void The_Registered_Renderer_Puts_The_Clock_At_The_End_Of_Each_Picker()
        {
            using var device = new Device();
            Data.First_Start(device);
            Assert.Matches(@"\(picker\) .* \[clock\]", device.Show());
        }

        [Fact]
        public void Back_Closes_A_Layer_Then_Pops_A_Page_Then_Ends_The_App_At_The_Root()
        {
            using var device = new Device();
            Data.First_Start(device);
            // The exchange icon on Home opens a layer, and back must close only that layer,
            // leaving Home in place.
            device.Tap("fas-exchange-alt");
            Assert.Contains("-- layer", device.Show());
            device.Send("back");
            string main = device.Show();
            Assert.StartsWith("== Home ==", main);
            Assert.DoesNotContain("-- layer", main);

            device.Send("menu");
            device.Tap("(tap) Diary");
            Assert.StartsWith("== Diary ==", device.Show());
            // With the menu open on a pushed page, the first back closes the menu and keeps the
            // Diary page; only the next back returns to Home.
            device.Send("menu");
            device.Send("back");
            string diary = device.Show();
            Assert.StartsWith("== Diary ==", diary);
            Assert.DoesNotContain("-- menu", diary);
            device.Send("back");
            Assert.StartsWith("== Home ==", device.Show());

            // At the root, back with the menu open prints "back" and only closes the menu; the
            // following back ends the app.
            device.Send("menu");
            Assert.Equal("back", device.Send("back"));
            Assert.DoesNotContain("-- menu", device.Show());

            Assert.Equal("the app closed", device.Send("back"));
            Assert.Equal(0, device.Exit_Code());
        }
    }
}
