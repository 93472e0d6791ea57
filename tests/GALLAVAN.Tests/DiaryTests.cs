/*
 * Drives the diary page after a first start and checks both the rendered list and the diary_list
 * and diary_stat_list tables. Diary_Page opens the page, Add_Entry fills and submits the "+" form,
 * and Stat and Stat_Rows read the trigger counts back. A deleted entry stays in diary_list, and
 * its deletion shows only as Diary_Status_For_Server set to "Delete".
 */
using System.Text.RegularExpressions;
using Xunit;

namespace GALLAVAN.Tests
{
    public class DiaryTests
    {
        /// <summary>
        /// First_Start must come before the menu: on a fresh data folder the first-start form is
        /// shown instead of the app's pages. A null time zone leaves the Device at its default.
        /// </summary>
        static Device Diary_Page(string time_zone = null)
        {
            var device = new Device(time_zone: time_zone);
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Diary");
            return device;
        }

        /// <summary>A new entry from the diary's "+": desire 3, aggressive and hungry, coffee, alone.</summary>
        static void Add_Entry(Device device, params string[] chips)
        {
            device.Tap("(toolbar) +");
            device.Show();
            // Show runs before Find, as before every Find in these tests, so that the form is on
            // screen.
            device.Send("pick " + device.Find("(slider)") + " 3");
            // With no chips the form is submitted with nothing selected, which the third test uses
            // to get the error dialog.
            foreach (string chip in chips) device.Tap(chip);
            device.Tap("(button) Diary entry add now");
        }

        /// <summary>
        /// Scalar binds each ? to the arguments in order, so the type comes first and the trigger
        /// second.
        /// </summary>
        static int Stat(Device device, string type, string trigger) =>
            Data.Scalar<int>(device, "select Diary_Stat_Trigger_Count from diary_stat_list where Diary_Stat_Type=? and Diary_Stat_Trigger=?", type, trigger);

        static int Stat_Rows(Device device) => Data.Scalar<int>(device, "select count(*) from diary_stat_list");

        [Fact]
        public void An_Entry_Is_Added_Edited_And_Deleted_With_Its_Trigger_Counts()
        {
            using var device = Diary_Page("Asia/Tokyo");
            Assert.Contains("No diary in DB", device.Show());
            Add_Entry(device, "Feeling aggressive", "Feeling hungry", "Doing coffee", "Whom alone");
            string list = device.Show();
            Assert.StartsWith("== Diary ==", list);
            Assert.Contains("Desire 3", list);
            Assert.Contains("Feeling aggressive, Feeling hungry", list);
            // Feelings are stored as comma-separated ids, so "1,2" means aggressive and hungry.
            // Hungry's trigger is therefore "2", the trigger the edit below takes out.
            Assert.Equal("1,2", Data.Scalar<string>(device, "select Diary_Feelings from diary_list"));
            Assert.Equal(1, Stat(device, "Feeling", "2"));
            // One stat row is added for each chip picked: two feelings, one doing and one whom
            // make four.
            Assert.Equal(4, Stat_Rows(device));

            // Hungry out, sad in: the count moves from one trigger to the other. The new date is saved.
            device.Tap("Desire 3");
            // The form's time is captured before the date changes, so the later check can show
            // that saving a new date leaves the time as it was.
            string time = Regex.Match(device.Show(), @"\(time\) (\d\d:\d\d)").Groups[1].Value;
            device.Send("pick " + device.Find("(date)") + " 2025-06-01");
            device.Tap("Feeling hungry");
            device.Tap("Feeling sad");
            device.Tap("(button) Save");
            Assert.Contains("Feeling aggressive, Feeling sad", device.Show());
            // After the edit, hungry's row is gone from diary_stat_list entirely rather than left
            // with a zero count.
            Assert.Equal(0, Data.Scalar<int>(device, "select count(*) from diary_stat_list where Diary_Stat_Type='Feeling' and Diary_Stat_Trigger='2'"));
            Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from diary_stat_list where Diary_Stat_Type='Feeling' and Diary_Stat_Trigger='10'"));

            device.Tap("Desire 3");
            string form = device.Show();
            Assert.Contains("(date) 2025-06-01", form);
            Assert.Contains("(time) " + time, form);
            device.Tap("(button) Diary entry delete");
            device.Send("answer Yes");
            Assert.Contains("No diary in DB", device.Show());
            // Deleting the only entry removes all four of its stat rows, but its diary_list row is
            // kept and marked.
            Assert.Equal(0, Stat_Rows(device));
            Assert.Equal("Delete", Data.Scalar<string>(device, "select Diary_Status_For_Server from diary_list"));
        }

        [Fact]
        public void Delete_All_Marks_Every_Entry_Of_The_Attempt()
        {
            // Both entries belong to the one attempt created by First_Start.
            using var device = Diary_Page();
            Add_Entry(device, "Feeling bored", "Doing tea", "Whom family");
            Add_Entry(device, "Feeling tired", "Doing work", "Whom colleagues");
            Assert.Equal(2, Data.Scalar<int>(device, "select count(*) from diary_list where Diary_Status_For_Server='Active'"));
            device.Tap("(button) Delete all diary entries");
            device.Send("answer Yes");
            Assert.Equal(2, Data.Scalar<int>(device, "select count(*) from diary_list where Diary_Status_For_Server='Delete'"));
            Assert.Contains("No diary in DB", device.Show());
        }

        [Fact]
        public void An_Entry_Without_Feeling_Doing_And_Whom_Gives_The_Dialog()
        {
            using var device = Diary_Page();
            // No feeling, doing or whom is picked, so all three errors appear together in one
            // dialog.
            Add_Entry(device);
            string alert = device.Show();
            Assert.Contains("Error diary feeling selected is 0", alert);
            Assert.Contains("Error diary doing selected is 0", alert);
            Assert.Contains("Error diary whom selected is 0", alert);
            Assert.Equal(0, Data.Scalar<int>(device, "select count(*) from diary_list"));
        }
    }
}
