// Stand-in for the framework CoreWSM: clock, date texts, ages and zodiac signs, and small value helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CoreWSM
{
    public enum CoreClockFormat
    {
        Local, Utc, FormatUniversal, DateOnly, UtcStartDateDayformat,
        Date_Config_EN, Date_Config_EN_TS, Date_Time_With_Second, Date_Time_Without_Second
    }

    public static class CoreClock
    {
        public static DateTime DateTimeNow(CoreClockFormat Format = CoreClockFormat.Local)
        {
            DateTime now = DateTime.Now;
            switch (Format)
            {
                case CoreClockFormat.Utc:
                case CoreClockFormat.FormatUniversal: return DateTime.UtcNow;
                case CoreClockFormat.UtcStartDateDayformat: return DateTime.UtcNow.Date;
                case CoreClockFormat.DateOnly: return now.Date;
                case CoreClockFormat.Date_Time_With_Second: return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                case CoreClockFormat.Date_Time_Without_Second: return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                default: return now;
            }
        }

        /// <summary>Each point from Start, Interval_Run apart, up to and including End.</summary>
        public static IEnumerable<DateTime> EachInterval(TimeSpan Interval_Run, DateTime Start, DateTime End, CoreClockFormat Format = CoreClockFormat.Local)
        {
            for (DateTime point = Start; point <= End; point = point.Add(Interval_Run))
                yield return point;
        }

        /// <summary>True when at least Days days have passed since Last.</summary>
        public static bool checkDaysDiffs(DateTime Last, CoreClockFormat Format, int Days) => (DateTimeNow(Format) - Last).TotalDays >= Days;

        public static double getTotalDaysDiffs(DateTime From, DateTime To) => (To - From).TotalDays;

        /// <summary>Whole months from From to To.</summary>
        public static int getMonthsDiffs(DateTime From, DateTime To)
        {
            int months = (To.Year - From.Year) * 12 + To.Month - From.Month;
            if (To < From.AddMonths(months)) months--;
            return months;
        }

        public static string getDate(DateTime Value, CoreClockFormat Format = CoreClockFormat.DateOnly) => Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

        public static string getDateTimeShort(DateTime Value, CoreClockFormat Format = CoreClockFormat.Local) =>
            Format == CoreClockFormat.DateOnly ? getDate(Value) : Value.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);

        public static string getMonthName(int Month) => CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(Month);

        public static int getAge(DateTime Birth, CoreClockFormat Format = CoreClockFormat.DateOnly)
        {
            DateTime today = DateTimeNow(CoreClockFormat.DateOnly);
            int age = today.Year - Birth.Year;
            if (Birth.Date > today.AddYears(-age)) age--;
            return age;
        }

        // Last day of each sign, by month and day, starting at Capricorn.
        static readonly (int Month, int Day, string Name)[] Zodiac_End =
        {
            (1, 19, "Capricorn"), (2, 18, "Aquarius"), (3, 20, "Pisces"), (4, 19, "Aries"), (5, 20, "Taurus"), (6, 20, "Gemini"),
            (7, 22, "Cancer"), (8, 22, "Leo"), (9, 22, "Virgo"), (10, 22, "Libra"), (11, 21, "Scorpio"), (12, 21, "Sagittarius"), (12, 31, "Capricorn")
        };

        public static string GetZodiac(DateTime Birth, CoreClockFormat Format = CoreClockFormat.DateOnly)
        {
            foreach (var sign in Zodiac_End)
                if (Birth.Month < sign.Month || (Birth.Month == sign.Month && Birth.Day <= sign.Day)) return sign.Name;
            return "Capricorn";
        }

        public static string GetZodiacIcon(DateTime Birth, CoreClockFormat Format = CoreClockFormat.DateOnly) => "zodiac-" + GetZodiac(Birth, Format).ToLowerInvariant();
    }

    public static class CoreValue
    {
        public static bool InvertBool(bool Value) => !Value;
        public static bool ConvertIntToBool(int Value) => Value != 0;
        public static int ConvertBoolToInt(bool Value) => Value ? 1 : 0;
    }

    public static class CoreCoding
    {
        public static string SerializeToJson(object Value) => JsonConvert.SerializeObject(Value);

        /// <summary>Turns JSON text, a parsed JSON value or any object into T.</summary>
        public static T Convert<T>(object Value)
        {
            switch (Value)
            {
                case T same: return same;
                case string text: return JsonConvert.DeserializeObject<T>(text);
                case JToken token: return token.ToObject<T>();
                default: return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(Value));
            }
        }
    }

    public static class CoreMaster
    {
        /// <summary>Starts the framework before the App builds its pages.</summary>
        public static void MainPageInit()
        {
            if (!CoreRun.Started) new CoreRun();
        }

        /// <summary>The App is built: the side menu is made for the first main page.</summary>
        public static void MainPageStarted()
        {
            Xamarin.Forms.DependencyService.Get<interfaces.IPage_Manager>()?.Create_Menu();
        }

        /// <summary>A new random id for rows and file names.</summary>
        public static string SyncHash() => Guid.NewGuid().ToString("N");
    }
}
