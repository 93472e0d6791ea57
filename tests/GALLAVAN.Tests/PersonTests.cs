/*
 * Drives the person page after a first start: it adds a person with a birth date, renames the
 * first-start person, gives that person a gallery picture, and deletes a person. It checks both
 * the list text and person_list. With with_gallery, Person_Page copies one image into the data
 * folder's Pictures folder before the app starts, so the image picker has a picture to take.
 */
using System.IO;
using Xunit;

namespace GALLAVAN.Tests
{
    public class PersonTests
    {
        static Device Person_Page(bool with_gallery = false)
        {
            var device = new Device();
            if (with_gallery)
            {
                Directory.CreateDirectory(Path.Combine(device.Data, "Pictures"));
                File.Copy(Path.Combine(Find_Repo(), "002_GALLAVANDroid/Resources/drawable/clock.png"), Path.Combine(device.Data, "Pictures", "a.png"));
            }
            Data.First_Start(device);
            device.Send("menu");
            device.Tap("(tap) Person");
            return device;
        }

        static string Find_Repo()
        {
            var folder = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "GALLAVAN.sln"))) folder = folder.Parent;
            return folder.FullName;
        }

        static void Add_Bob(Device device)
        {
            device.Tap("(tap)");
            device.Type("(entry) <>", "Bob");
            device.Show();
            device.Send("pick " + device.Find("(date)") + " 1990-05-10");
            device.Tap("(button) Person add now");
        }

        [Fact]
        public void An_Added_Person_Is_Listed_With_Age_And_Zodiac_Then_Deleted_After_Yes()
        {
            using var device = Person_Page();
            Add_Bob(device);
            string list = device.Show();
            Assert.Contains("] Bob\n", list);
            // The list shows the birth date as dd.MM.yyyy followed by the age in brackets. A 10
            // May birthday gives Taurus as both the text and the icon name.
            Assert.Contains("10.05.1990 (36)", list);
            Assert.Contains("Taurus", list);
            Assert.Contains("zodiac-taurus", list);
            Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from person_list where Person_Name='Bob' and Person_Status_For_Server='Active'"));

            device.Tap("Bob");
            device.Tap("(button) Person delete");
            Assert.Contains("-- alert", device.Show());
            device.Send("answer Yes");
            // Deletion keeps the row and only marks its server status.
            Assert.Equal("Delete", Data.Scalar<string>(device, "select Person_Status_For_Server from person_list where Person_Name='Bob'"));
            Assert.DoesNotContain("] Bob\n", device.Show());
        }

        [Fact]
        public void A_Person_Is_Renamed_And_Gets_A_Picture_From_The_Gallery()
        {
            using var device = Person_Page(with_gallery: true);
            // The second row is the person stored by First_Start, the one with Person_ID 1.
            device.Tap("(tap)", 1);
            device.Type("(entry) Ann", "Anna");
            device.Tap("(picture) default_user_", 0);
            device.Tap("(button) Select own image");
            // The picked picture is cropped off the main thread before the layer closes.
            string form = device.Show_Until("-- layer", present: false);
            Assert.DoesNotContain("-- layer", form);
            device.Tap("(button) Save");
            Assert.Equal("Anna", Data.Scalar<string>(device, "select Person_Name from person_list where Person_ID=1"));
            string picture = Data.Scalar<string>(device, "select Person_Picture_Local from person_list where Person_ID=1");
            // The picture is saved under picture_list with a name that starts with the person's
            // id.
            Assert.StartsWith("person_1_", picture);
            Assert.True(File.Exists(Path.Combine(device.Data, "picture_list", picture)));
            Assert.Contains("picture_list/" + picture, device.Show());
        }

        [Fact]
        public void A_Missing_Name_And_An_Empty_Gallery_Each_Give_Their_Dialog()
        {
            using var device = Person_Page();
            device.Tap("(tap)");
            device.Tap("(button) Person add now");
            Assert.Contains("Error person name missing", device.Show());
            device.Send("answer Close");
            // Only the first-start person remains, because the nameless person was refused.
            Assert.Equal(1, Data.Scalar<int>(device, "select count(*) from person_list"));

            device.Tap("(picture) default_user_", 0);
            device.Tap("(button) Select own image");
            // Without a Pictures folder there is nothing to pick, and the picker shows the camera
            // error.
            Assert.Contains("Error camera", device.Show());
        }
    }
}
