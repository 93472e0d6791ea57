/*
 * A fresh data folder opens the first-start page, and the Device answers a tap on an unknown
 * element and an unknown command with an error or a command list.
 */
using Xunit;

namespace GALLAVAN.Tests
{
    public class StartTests
    {
        [Fact]
        public void Fresh_Data_Folder_Opens_The_First_Start_Page()
        {
            using var device = new Device();
            string screen = device.Show();
            Assert.StartsWith("== GALLAVAN ==", screen);
            Assert.Contains("Start in smoke free life", screen);
            Assert.Contains("no such element", device.Send("tap 999"));
            Assert.StartsWith("commands:", device.Send("foo"));
        }
    }
}
