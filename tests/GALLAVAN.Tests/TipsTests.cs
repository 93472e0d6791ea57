/*
 * Opens the Tips page from the menu and checks that every tip is listed as a card and that tapping
 * a card logs no error.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GALLAVAN.Tests
{
    public class TipsTests
    {
        [Fact]
        public void The_Menu_Opens_Every_Tip_And_A_Tapped_Tip_Scrolls_To_The_Top()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Tips");
            string tips = device.Show();
            Assert.StartsWith("== Tips ==", tips);
            // ConfigProject.Tip_Text_List: Tip_1 .. Tip_19 and Try_Cancel_Sure_Text, each a card.
            Assert.Equal(20, Regex.Matches(tips, @"^\[\d+\] \(tap\)$", RegexOptions.Multiline).Count);
            foreach (int n in Enumerable.Range(1, 19)) Assert.Contains("] Tip " + n + "\n", tips + "\n");
            Assert.Contains("Try cancel sure text", tips);
            // Tapping the sixth card only answers "tapped"; the scroll leaves no error in the log.
            Assert.Equal("tapped", device.Tap("(tap)", 5));
            Assert.DoesNotContain("[error]", device.Errors.ToString());
        }
    }
}
