/*
 * Reads the scheduled reminders through the "notifications" command and checks them against the
 * settings page, the resync rule at startup, and what a tapped reminder opens. Motivation
 * reminders are daily at 10:00 by default; changing the time or interval reschedules them, and the
 * switches turn each kind off or on. The resync test edits settings.json between two Devices on
 * the same data folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GALLAVAN.Tests
{
    public class ReminderTests
    {
        /// <summary>
        /// Keeps only the numbered lines of the reply, one per reminder.
        /// </summary>
        static string[] Reminders(Device device) => device.Send("notifications").Split('\n').Where(l => l.StartsWith("[")).ToArray();

        [Fact]
        public void Motivation_Reminders_Follow_The_Settings_Page()
        {
            using var device = new Device();
            Data.First_Start(device);
            string[] daily = Reminders(device);
            // The first reminder is at 10:00 today if that time is still ahead, otherwise at 10:00
            // tomorrow.
            DateTime first = DateTime.Today.AddHours(10) > DateTime.Now ? DateTime.Today.AddHours(10) : DateTime.Today.AddDays(1).AddHours(10);
            Assert.StartsWith("[1] " + first.ToString("yyyy-MM-dd HH:mm") + " GALLAVAN: Motivation notification ", daily[0]);
            Assert.StartsWith("[2] " + first.AddDays(1).ToString("yyyy-MM-dd HH:mm") + " ", daily[1]);
            Assert.All(daily, line => Assert.EndsWith("(Motivation)", line));
            // Daily reminders run through 28 days from today, counted inclusively. If the first is
            // today, there are 29 reminders.
            Assert.Equal((DateTime.Today.AddDays(28) - first.Date).Days + 1, daily.Length);

            device.Send("menu");
            device.Tap("(tap) Notifications");
            device.Show();
            device.Send("pick " + device.Find("(time)") + " 08:30");
            Assert.All(Reminders(device), line => Assert.Contains(" 08:30 ", line));
            device.Show();
            device.Send("pick " + device.Find("(picker) Interval") + " Every week");
            string[] weekly = Reminders(device);
            Assert.Equal(DateTime.Parse(weekly[0].Substring(4, 10)).AddDays(7).ToString("yyyy-MM-dd"), weekly[1].Substring(4, 10));
            // Switch labels show the current state, so tapping "on" turns motivation reminders off
            // and leaves none.
            device.Tap("(switch) on");
            Assert.Equal("no notifications", device.Send("notifications"));

            // Progress reminders tell the smoke-free time at each reminder.
            device.Tap("(switch) off", 1);
            var watch = Stopwatch.StartNew();
            string[] progress = Reminders(device);
            // Progress reminders may take a moment to appear, so the list is polled once a second
            // for up to 30 seconds.
            for (; progress.Length == 0 && watch.Elapsed.TotalSeconds < 30; progress = Reminders(device)) device.Send("wait 1");
            Assert.NotEmpty(progress);
            Assert.All(progress, line => Assert.Matches(@" GALLAVAN: Smokefree \d+[YMdhms] .*\(Progress\)$", line));
        }

        [Fact]
        public void A_Start_Resyncs_Only_When_The_Last_Resync_Is_A_Week_Old()
        {
            using var device = new Device();
            Data.First_Start(device);
            string scheduled = device.Send("notifications");
            // The Device is disposed so that the next Device can open the same data folder.
            device.Dispose();

            using (var again = new Device(device.Data))
                Assert.Equal(scheduled, again.Send("notifications"));

            string settings = Path.Combine(device.Data, "settings.json");
            JObject values = JObject.Parse(File.ReadAllText(settings));
            // Setting the last sync eight days back makes the next start reschedule the reminders.
            values["Notification_Motivation_Last_Sync_DateTime"] = DateTime.Now.AddDays(-8);
            File.WriteAllText(settings, values.ToString());
            using (var week_later = new Device(device.Data))
                Assert.NotEqual(scheduled, week_later.Send("notifications"));
        }

        [Fact]
        public void A_Tapped_Reminder_Opens_The_Main_Page()
        {
            using var device = new Device();
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Tips");
            Assert.StartsWith("== Tips ==", device.Show());
            // "open 1" acts as a tap on the first reminder, which returns to Home from the Tips
            // page.
            device.Send("open 1");
            Assert.StartsWith("== Home ==", device.Show());
        }
    }
}
