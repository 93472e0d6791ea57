/*
 * Builds static lookup tables of key/label pairs that other code reads directly through
 * ConfigProject's public static fields. The chip-style lists (Feeling, Doing, Whom) give each
 * entry the same four colours, read from the running application's resource dictionary under the
 * ChipBackgroundColor, ChipTextColor, ChipBackgroundColorActive and ChipTextColorActive keys.
 * Those reads happen once, when the type's static field initializers run, so Application.Current
 * and those four resources must exist before any static member is first touched. Two dictionaries
 * map notification numbers and string identifiers to label keys. All tables are shared, mutable
 * state: a change made by one caller is seen by every other caller.
 */
using System.Collections.Generic;
using System.Resources;
using Xamarin.Forms;





namespace GALLAVAN.fenrotia
{
    /// <summary>
    /// Everything useful here is a static field, so the class works as a namespace for shared
    /// tables rather than something to instantiate. If one static field initializer throws, the
    /// runtime reports a TypeInitializationException on every later access to any static member of
    /// this type. That covers a missing resource key, a resource that is not a Color, or a
    /// duplicate dictionary key. So one bad entry disables all of the tables, not just its own.
    /// </summary>
    public class ConfigProject
    {
        /// <summary>
        /// Holds no instance state; creating an instance gives nothing beyond access to the same
        /// static tables every caller already shares.
        /// </summary>
        public ConfigProject() { }

        /// <summary>
        /// Five plain key/value entries with no colours, where each Key is the same string as its
        /// Value, "Desire_0" through "Desire_4". Because it uses viewmodelKV and not
        /// viewmodelKV_Color, it reads no application resources. Since Key and Value match, code
        /// that looks an entry up by either one finds the same item. List order, index 0 to 4, is
        /// the order callers get when they iterate or bind to it.
        /// </summary>
        public static List<CoreWSM.viewmodel.viewmodelKV> Possible_Desire = new List<CoreWSM.viewmodel.viewmodelKV>()
        {
            new CoreWSM.viewmodel.viewmodelKV(){Key = "Desire_0",Value = "Desire_0"},
            new CoreWSM.viewmodel.viewmodelKV(){Key = "Desire_1",Value = "Desire_1"},
            new CoreWSM.viewmodel.viewmodelKV(){Key = "Desire_2",Value = "Desire_2"},
            new CoreWSM.viewmodel.viewmodelKV(){Key = "Desire_3",Value = "Desire_3"},
            new CoreWSM.viewmodel.viewmodelKV(){Key = "Desire_4",Value = "Desire_4"},
        };

        /// <summary>
        /// Seventeen entries whose list order differs from their numeric keys: "1" to "8", then
        /// "10", "11", "12", "17", "13", "9", "14", "15", "16". So an index does not give the key.
        /// For example, index 8 holds Key "10" and index 13 holds Key "9". Keys are strings, so
        /// look them up by string equality; "09" would not match "9". Every entry repeats the same
        /// four resource reads. Color is a value type, so the colours are copied at initialization,
        /// and a later change to those resources does not update these entries.
        /// </summary>
        public static List<CoreWSM.viewmodel.viewmodelKV_Color> Possible_Feeling = new List<CoreWSM.viewmodel.viewmodelKV_Color>()
        {
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "1",Value = "Feeling_Aggressive", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "2",Value = "Feeling_Hungry", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "3",Value = "Feeling_In_A_Bad_Mood", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "4",Value = "Feeling_Stressed_Out", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "5",Value = "Feeling_Upset", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},

            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "6",Value = "Feeling_Scared", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "7",Value = "Feeling_Bored", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "8",Value = "Feeling_Dejected", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},

            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "10",Value = "Feeling_Sad", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "11",Value = "Feeling_Lonely", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "12",Value = "Feeling_Annoyed", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "17",Value = "Feeling_Tired", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},

            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "13",Value = "Feeling_Motivated", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "9",Value = "Feeling_Happy", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "14",Value = "Feeling_Balanced", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "15",Value = "Feeling_Fit", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "16",Value = "Feeling_Awake", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
        };

        /// <summary>
        /// Seventeen entries with keys "1" to "17" in ascending order, so here the zero-based index
        /// i holds Key i+1 (index 0 is "1", index 16 is "17"). Nothing enforces that pattern:
        /// inserting an entry out of order would break any code that relies on it. As with the
        /// Feeling list, each entry reads the four chip colours once during static initialization.
        /// Any key not present here, such as "0" or "18", simply matches no entry, because a list
        /// gives no keyed indexer.
        /// </summary>
        public static List<CoreWSM.viewmodel.viewmodelKV_Color> Possible_Doing = new List<CoreWSM.viewmodel.viewmodelKV_Color>()
        {
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "1",Value = "Doing_Coffee", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "2",Value = "Doing_Tea", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "3",Value = "Doing_Alcohol", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "4",Value = "Doing_Break", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "5",Value = "Doing_Drive", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "6",Value = "Doing_Work", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "7",Value = "Doing_To_Celebrate", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "8",Value = "Doing_Waiting", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "9",Value = "Doing_Relax", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "10",Value = "Doing_Sport", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "11",Value = "Doing_Eat", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "12",Value = "Doing_Sauna", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "13",Value = "Doing_Read", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "14",Value = "Doing_Online", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "15",Value = "Doing_Shopping", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "16",Value = "Doing_Walk", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "17",Value = "Doing_Holiday", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
        };

        /// <summary>
        /// Seven entries with keys "1" to "7" in ascending order, so the zero-based index i holds
        /// Key i+1. Keys are only unique within this list; "1" here and "1" in the Feeling or Doing
        /// lists are unrelated. Callers must therefore know which list a key came from before
        /// resolving it. The colours follow the same one-time resource reads as the other chip
        /// lists.
        /// </summary>
        public static List<CoreWSM.viewmodel.viewmodelKV_Color> Possible_Whom = new List<CoreWSM.viewmodel.viewmodelKV_Color>()
        {
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "1",Value = "Whom_Alone", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "2",Value = "Whom_Colleagues", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "3",Value = "Whom_Family", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "4",Value = "Whom_Friends", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "5",Value = "Whom_Partner", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "6",Value = "Whom_Strangers", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
            new CoreWSM.viewmodel.viewmodelKV_Color(){Key = "7",Value = "Whom_Animal", Color1_Unselected = (Color)Application.Current.Resources["ChipBackgroundColor"],
                                                                                                         Color2_Unselected = (Color)Application.Current.Resources["ChipTextColor"],
                                                                                                         Color1_Selected = (Color)Application.Current.Resources["ChipBackgroundColorActive"],
                                                                                                         Color2_Selected = (Color)Application.Current.Resources["ChipTextColorActive"],},
        };



        /// <summary>
        /// Thirty entries with contiguous integer keys 1 to 30, where the value for key n is
        /// "Motivation_Notification_" followed by n; for example, key 7 gives
        /// "Motivation_Notification_7". The indexer throws KeyNotFoundException for any key outside
        /// 1 to 30, such as 0 or 31. A caller picking a number should stay in that range or use
        /// TryGetValue. The collection initializer calls Add for each pair, so adding a duplicate
        /// key throws ArgumentException during type initialization.
        /// </summary>
        public static Dictionary<int, string> Motivation_Notification_Text = new Dictionary<int, string>()
        {
            { 1 ,"Motivation_Notification_1" },
            { 2 ,"Motivation_Notification_2" },
            { 3 ,"Motivation_Notification_3" },
            { 4 ,"Motivation_Notification_4" },
            { 5 ,"Motivation_Notification_5" },
            { 6 ,"Motivation_Notification_6" },
            { 7 ,"Motivation_Notification_7" },
            { 8 ,"Motivation_Notification_8" },
            { 9 ,"Motivation_Notification_9" },
            { 10 ,"Motivation_Notification_10" },
            { 11 ,"Motivation_Notification_11" },
            { 12 ,"Motivation_Notification_12" },
            { 13 ,"Motivation_Notification_13" },
            { 14 ,"Motivation_Notification_14" },
            { 15 ,"Motivation_Notification_15" },
            { 16 ,"Motivation_Notification_16" },
            { 17 ,"Motivation_Notification_17" },
            { 18 ,"Motivation_Notification_18" },
            { 19 ,"Motivation_Notification_19" },
            { 20 ,"Motivation_Notification_20" },
            { 21 ,"Motivation_Notification_21" },
            { 22 ,"Motivation_Notification_22" },
            { 23 ,"Motivation_Notification_23" },
            { 24 ,"Motivation_Notification_24" },
            { 25 ,"Motivation_Notification_25" },
            { 26 ,"Motivation_Notification_26" },
            { 27 ,"Motivation_Notification_27" },
            { 28 ,"Motivation_Notification_28" },
            { 29 ,"Motivation_Notification_29" },
            { 30 ,"Motivation_Notification_30" }
        };


        /// <summary>
        /// Twenty entries, each mapping a string identifier (prefixed "fas-", "far-" or "fab-") to
        /// a label key. Nineteen values run Tip_1 to Tip_19, and "far-sad-cry" maps to
        /// "Try_Cancel_Sure_Text" instead. Keys must stay distinct, because Add rejects duplicates
        /// and would stop the whole type from initializing. Dictionary enumeration order is not
        /// guaranteed by its contract. Code that needs a stable order for display should sort or
        /// keep its own ordering rather than rely on insertion order.
        /// </summary>
        public static Dictionary<string, string> Tip_Text_List = new Dictionary<string, string>()
        {
            { "far-grin-hearts" , "Tip_1" },{ "fas-question" , "Tip_2" },{ "fab-readme" , "Tip_3" },{ "fas-pen-alt" , "Tip_4" },
            { "fas-book" , "Tip_5" },{ "fas-piggy-bank" , "Tip_6" },{ "fas-user-friends" , "Tip_7" },{ "far-handshake" , "Tip_8" },
            { "fas-apple-alt" , "Tip_9" },{ "fas-coffee" , "Tip_10" },{ "fas-birthday-cake" , "Tip_11" },{ "fas-trash-alt" , "Tip_12" },
            { "fas-car" , "Tip_13" },{ "fas-home" , "Tip_14" },{ "fas-tshirt" , "Tip_15" },{ "fas-bath" , "Tip_16" },
            { "fas-walking" , "Tip_17" },{ "fas-music" , "Tip_18" },
            { "far-sad-cry" , "Try_Cancel_Sure_Text" } , { "far-smile-beam" , "Tip_19" }
        };

    }
}
