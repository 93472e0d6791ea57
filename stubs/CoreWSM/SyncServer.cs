// Stand-in for the account sync server (CoreConfig.API_URL is not called): a small working replacement that keeps
// each user's rows and synced settings in a JSON file of a folder. Rows are known by their hash; each device keeps its own row ids,
// so the server maps hash -> the device's id (and translates the Person_ID / Try_ID references the same way).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CoreWSM
{
    static class Sync_Server
    {
        // Table prefix, id column, reference column and the table it refers to; parents first.
        static readonly (string Name, string Id, string Reference, string Parent)[] Tables =
        {
            ("Person", "Person_ID", null, null),
            ("Try", "Try_ID", "Person_ID", "Person"),
            ("Diary", "Diary_ID", "Try_ID", "Try"),
        };
        static readonly object Lock = new object();

        public static int Account_Id(string Folder, string Name)
        {
            lock (Lock)
            {
                string path = Path.Combine(Folder, "accounts.json");
                JObject accounts = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                if (accounts[Name] == null)
                {
                    accounts[Name] = accounts.Count + 1;
                    File.WriteAllText(path, accounts.ToString());
                }
                return (int)accounts[Name];
            }
        }

        static JObject Child(JObject Parent, string Name) => (JObject)(Parent[Name] ?? (Parent[Name] = new JObject()));

        /// <summary>
        /// Stores the rows the device sent (a row whose status is "Delete" is deleted), then
        /// answers with every row and deletion the device has not seen, in its own ids.
        /// The device's settings are stored; with From_Account, a value the account already holds is kept instead.
        /// Account_Settings: the account's settings after that.
        /// </summary>
        public static Dictionary<string, object> Sync(string Folder, int User_Id, string Device, Dictionary<string, string> Content,
            JObject Settings, bool From_Account, out JObject Account_Settings)
        {
            lock (Lock)
            {
                string path = Path.Combine(Folder, "user_" + User_Id + ".json");
                JObject store = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject { ["version"] = 0 };
                JObject device = Child(Child(store, "devices"), Device);
                var answer = new Dictionary<string, object>();
                Account_Settings = Child(store, "settings");
                foreach (var setting in Settings.Properties())
                    if (!From_Account || Account_Settings[setting.Name] == null) Account_Settings[setting.Name] = setting.Value.DeepClone();

                foreach (var table in Tables)
                {
                    JObject rows = Child(Child(store, "rows"), table.Name);
                    JObject ids = Child(Child(device, "ids"), table.Name);
                    JObject seen = Child(Child(device, "seen"), table.Name);
                    if (Content.TryGetValue(table.Name + "_List_From_DB", out string sent))
                    {
                        foreach (JObject row in JArray.Parse(sent))
                        {
                            string hash = (string)row[table.Name + "_Hash_For_Server"];
                            if (string.IsNullOrEmpty(hash)) continue;
                            ids[hash] = row[table.Id];
                            // The app resends every row; a copy the device has not changed, or one older than the
                            // server's (the device has not seen the latest version), changes nothing.
                            if (rows[hash] is JObject known)
                            {
                                var compare = (JObject)row.DeepClone();
                                compare[table.Id] = known["row"][table.Id];
                                if (table.Reference != null) compare[table.Reference] = known["row"][table.Reference];
                                if ((int?)seen[hash] != (int)known["version"] || JToken.DeepEquals(compare, known["row"])) continue;
                            }
                            string parent = table.Reference == null ? null : Hash_Of(Child(Child(device, "ids"), table.Parent), (int)row[table.Reference]);
                            int version = (int)store["version"] + 1;
                            store["version"] = version;
                            rows[hash] = new JObject { ["row"] = row, ["parent"] = parent, ["deleted"] = (string)row[table.Name + "_Status_For_Server"] == "Delete", ["version"] = version };
                            seen[hash] = version;
                        }
                    }

                    var send = new JArray();
                    var deleted = new List<int>();
                    foreach (var entry in rows.Properties())
                    {
                        JObject stored = (JObject)entry.Value;
                        if ((int?)seen[entry.Name] == (int)stored["version"]) continue;
                        seen[entry.Name] = stored["version"];
                        if ((bool)stored["deleted"])
                        {
                            if (ids[entry.Name] != null) deleted.Add((int)ids[entry.Name]);
                            continue;
                        }
                        if (ids[entry.Name] == null) ids[entry.Name] = ids.Properties().Select(p => (int)p.Value).DefaultIfEmpty(0).Max() + 1;
                        JObject row = (JObject)stored["row"].DeepClone();
                        row[table.Id] = ids[entry.Name];
                        if (table.Reference != null)
                        {
                            JToken parent_id = Child(Child(device, "ids"), table.Parent)[(string)stored["parent"] ?? ""];
                            row[table.Reference] = parent_id ?? 0;
                        }
                        send.Add(row);
                    }
                    if (send.Count > 0) answer[table.Name + "_List_From_DB_Return"] = send.ToString(Formatting.None);
                    if (deleted.Count > 0) answer[table.Name + "_List_Delete_ID_Return"] = deleted;
                }
                File.WriteAllText(path, store.ToString());
                return answer;
            }
        }

        static string Hash_Of(JObject Ids, int Id) => Ids.Properties().FirstOrDefault(p => (int)p.Value == Id)?.Name;
    }
}
