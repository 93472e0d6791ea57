/*
 * Several Devices share one server folder, passed as server:, and log in by user name with any
 * password. A second device of the same user receives the first device's person and try rows
 * alongside its own, and a later start removes a try that the first device deleted. Logging in on
 * the setup form opens Home only if the account has already finished its setup, and nothing
 * reaches the server without a user.
 */
using System.IO;
using Xunit;

namespace GALLAVAN.Tests
{
    public class SyncTests
    {
        static void Login(Device device, string name)
        {
            device.Send("menu");
            device.Tap("Login");
            device.Type("<User name>", name);
            device.Type("<Password>", "x");
            device.Tap("(button) Login");
            // The wait gives the sync started by the login time to finish.
            device.Send("wait 1");
        }

        [Fact]
        public void A_Second_Device_Of_The_Same_User_Receives_The_Rows_And_The_Deletion()
        {
            string server = Device.Temp_Folder();
            using var first = new Device(server: server);
            Data.First_Start(first, "Ann", "6");
            Login(first, "ann");
            first.Send("menu");
            Assert.DoesNotContain("(tap) Login", first.Show());

            using var second = new Device(server: server);
            Data.First_Start(second, "Bob", "7");
            Login(second, "ann");
            // The second device keeps its own person and adds the synced one.
            Assert.Equal(1, Data.Scalar<int>(second, "select count(*) from person_list where Person_Name='Ann'"));
            Assert.Equal(1, Data.Scalar<int>(second, "select count(*) from person_list where Person_Name='Bob'"));
            int ann = Data.Scalar<int>(second, "select Person_ID from person_list where Person_Name='Ann'");
            Assert.Equal(1, Data.Scalar<int>(second, "select count(*) from try_list where Person_ID=? and Try_Price_Per_Box=6", ann));
            // The second Device is disposed so it can be reopened on the same data after the first
            // device deletes its try.
            second.Dispose();

            // The first device deletes its attempt (after cancelling it); the next sync of the second removes it.
            first.Send("menu");
            first.Tap("(tap) Try");
            first.Tap("(tap)");
            first.Tap("(button) Try delete");
            first.Send("answer Yes");
            Assert.Equal("Delete", Data.Scalar<string>(first, "select Try_Status_For_Server from try_list where Try_ID=1"));
            // Reopening the second device on the same data and server syncs at start and drops the
            // deleted try.
            using var again = new Device(second.Data, server);
            Assert.Equal(0, Data.Scalar<int>(again, "select count(*) from try_list where Person_ID=?", ann));
        }

        [Fact]
        public void A_Login_On_The_Setup_Form_Opens_Home_Only_When_The_Account_Has_Finished_Its_Setup()
        {
            string server = Device.Temp_Folder();
            using var first = new Device(server: server);
            Data.First_Start(first, "Ann", "6");
            Login(first, "ann");

            using var second = new Device(server: server);
            Login(second, "ann");
            string home = second.Show();
            Assert.StartsWith("== Home ==", home);
            Assert.Contains("Try to choose: Ann", home);
            Assert.Equal(1, Data.Scalar<int>(second, "select count(*) from person_list"));

            using var third = new Device(server: server);
            // A user with no rows on the server stays on the first-start form until it is saved.
            Login(third, "carl");
            Assert.StartsWith("== GALLAVAN ==", third.Show());
            Data.First_Start(third, "Carl", "5");
            Assert.StartsWith("== Home ==", third.Show());
        }

        [Fact]
        public void Without_A_User_Nothing_Is_Sent_And_An_Empty_Name_Is_Refused()
        {
            string server = Device.Temp_Folder();
            using var device = new Device(server: server);
            Data.First_Start(device);
            // Before any login, no user file is written to the server folder.
            Assert.False(File.Exists(Path.Combine(server, "user_1.json")));
            device.Send("menu");
            device.Tap("(tap) Login");
            device.Tap("(button) Login");
            Assert.Contains("Please enter a user name and a password.", device.Show());
            Assert.Empty(Directory.GetFiles(server));
        }
    }
}
