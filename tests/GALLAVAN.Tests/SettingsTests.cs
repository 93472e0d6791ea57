/*
 * Checks the settings hub: it opens General, where a chosen language is written to settings.json
 * without logging errors, and a new Device on the same data still starts with English texts. It
 * also checks that the hub's Remove ads cell answers unpaid.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GALLAVAN.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void The_Hub_Opens_General_Where_Another_Language_Is_Chosen_And_Kept()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Settings");
            string hub = device.Show();
            Assert.Contains("(button) Notifications", hub);
            Assert.Contains("In-app purchase", hub);
            device.Tap("(button) General");
            Assert.StartsWith("== General ==", device.Show());
            device.Tap("(button) Language");
            device.Tap("(button) Deutsch");
            // The layer closed, the texts fall back to the app's own (English) texts.
            Assert.Contains("(button) Language", device.Show());
            // The choice is stored under Language_Selected in the data folder's settings.json.
            Assert.Equal("de", (string)JObject.Parse(File.ReadAllText(Path.Combine(device.Data, "settings.json")))["Language_Selected"]);
            Assert.DoesNotContain("[error]", device.Errors.ToString());

            using var again = new Device(device.Data);
            Assert.Contains("Smokefree", again.Show());
        }

        [Fact]
        public void The_Remove_Ads_Cell_Answers_Unpaid()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Settings");
            device.Tap("(button) Remove ads");
            Assert.Contains("The purchase was not made.", device.Show());
        }
    }
}
