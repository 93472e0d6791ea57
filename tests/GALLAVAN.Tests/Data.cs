using System.IO;
using SQLite;

namespace GALLAVAN.Tests
{
    /// <summary>Reads the device's database file.</summary>
    public static class Data
    {
        public static T Scalar<T>(Device device, string sql, params object[] args)
        {
            using var db = new SQLiteConnection(Path.Combine(device.Data, "smoking.db3"));
            return db.ExecuteScalar<T>(sql, args);
        }

        /// <summary>A first start with the given name and price per box, saved.</summary>
        public static void First_Start(Device device, string name = "Ann", string price = "6")
        {
            device.Type("(entry) <>", name);
            device.Type("(entry) 0", price);
            device.Tap("Try start button");
        }
    }
}
