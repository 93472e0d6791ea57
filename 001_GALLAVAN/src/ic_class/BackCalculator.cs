/*
 * Turns a daily smoking habit into projected money spent and lifetime lost, returned as display
 * strings keyed by name. Calculate derives a price per cigarette and multiplies it by 7, 30, 365
 * and multiples of 365 days. The lifetime figures count 10 minutes per cigarette, convert them to
 * seconds and pass them to Range_Difference, which renders seconds as text such as "23h 20m ".
 * Nothing is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace GALLAVAN.ic_class
{
    class BackCalculator
    {
        /// <summary>
        /// Each lifetime value is cigarettes × days × these minutes × 60, giving seconds.
        /// </summary>
        private static readonly double Win_Minutes_Per_Cigarette = 10;

        /// <summary>
        /// Example: 20 a day, 20 in a box at 8.00 gives 0.40 each, so Week_1_Amount is 0.40 × 20 ×
        /// 7 = 56 plus the currency, and Week_1_Lifetime is 20 × 7 × 600 = 84000 seconds, shown as
        /// "23h 20m ".
        /// </summary>
        public static Dictionary<string, string> Calculate(int Cigarettes_Used, int Cigarettes_In_Box, double Price_Per_Box, string Price_Per_Box_Currency, int Years_Smoked)
        {
            // This is double division, so a box size of zero does not throw but gives an infinite
            // or NaN price.
            double calc_Price_Per_Cigarette = Price_Per_Box / Cigarettes_In_Box;
            // Amounts are rounded to two places, yet "N0" prints no decimals and uses the current
            // culture's group separator, so 56.4 shows as "56".
            return new Dictionary<string, string>
            {
                {"Week_1_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 7, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Week_1_Lifetime", Range_Difference(Cigarettes_Used * 7 * Win_Minutes_Per_Cigarette * 60)},

                {"Month_1_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 30, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Month_1_Lifetime", Range_Difference(Cigarettes_Used * 30 * Win_Minutes_Per_Cigarette * 60)},

                {"Year_1_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 365, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Year_1_Lifetime", Range_Difference(Cigarettes_Used * 365 * Win_Minutes_Per_Cigarette * 60)},

                {"Year_5_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 365 * 5, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Year_5_Lifetime", Range_Difference(Cigarettes_Used * 365 * 5 * Win_Minutes_Per_Cigarette * 60)},

                {"Year_10_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 365 * 10, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Year_10_Lifetime", Range_Difference(Cigarettes_Used * 365 * 10 * Win_Minutes_Per_Cigarette * 60)},

                {"Year_20_Amount", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 365 * 20, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Year_20_Lifetime", Range_Difference(Cigarettes_Used * 365 * 20 * Win_Minutes_Per_Cigarette * 60)},

                {"Since_Start_Smoking_Cigarettes", (Cigarettes_Used * 365 * Years_Smoked).ToString("N0")},
                {"Since_Start_Wasting_Money", Math.Round(calc_Price_Per_Cigarette * Cigarettes_Used * 365 * Years_Smoked, 2).ToString("N0")+" "+Price_Per_Box_Currency},
                {"Since_Start_Wasting_Lifetime", Range_Difference(Cigarettes_Used * 365 *  Years_Smoked* Win_Minutes_Per_Cigarette * 60)},
            };
        }

        /// <summary>
        /// Breaks a number of seconds greedily into years of 365 days, months of 30 days, days,
        /// hours, minutes and seconds, and writes only the first Return_Block_Max units that are
        /// non-zero. A zero unit is skipped without using up a slot, so 1 year and 3 days gives "1Y
        /// 3d ". Each part ends in a space and fractions of a second are dropped. Zero, negative or
        /// sub-second input returns an empty string.
        /// </summary>
        public static string Range_Difference(double Seconds_Difference, int Return_Block_Max = 3)
        {
            int Return_Block_Count = 0;
            // A year is a fixed 365 days, and the month below is a fixed 30 days.
            double total_Seconds_Year = 31536000;
            double Seconds_Month = 2592000;
            double Seconds_Day = 86400;
            double Seconds_Hour = 3600;
            double Seconds_Minute = 60;
            string Return_Value = "";

            string Format_Year = "Y";
            string Format_Month = "M";
            string Format_Day = "d";
            string Format_Hour = "h";
            string Format_Minute = "m";
            string Format_Secounds = "s";

            double Year = Math.Floor(Seconds_Difference / total_Seconds_Year);
            if (Year > 0)
            {
                Seconds_Difference = Seconds_Difference - Year * total_Seconds_Year;
                // Once the limit is hit, later units are still taken off the remainder but not
                // printed, so the output is cut off rather than rounded: 1 year, 1 month, 1 day
                // and 1 hour gives "1Y 1M 1d ".
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Year.ToString() + Format_Year + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            double Month = Math.Floor(Seconds_Difference / Seconds_Month);
            if (Month > 0)
            {
                Seconds_Difference = Seconds_Difference - Month * Seconds_Month;
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Month.ToString() + Format_Month + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            double Day = Math.Floor(Seconds_Difference / Seconds_Day);
            if (Day > 0)
            {
                Seconds_Difference = Seconds_Difference - Day * Seconds_Day;
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Day.ToString() + Format_Day + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            double Hour = Math.Floor(Seconds_Difference / Seconds_Hour);
            if (Hour > 0)
            {
                Seconds_Difference = Seconds_Difference - Hour * Seconds_Hour;
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Hour.ToString() + Format_Hour + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            double Minute = Math.Floor(Seconds_Difference / Seconds_Minute);
            if (Minute > 0)
            {
                Seconds_Difference = Seconds_Difference - Minute * Seconds_Minute;
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Minute.ToString() + Format_Minute + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            double Second = Math.Floor(Seconds_Difference);
            if (Second > 0)
            {
                if (Return_Block_Count < Return_Block_Max)
                {
                    Return_Value = Return_Value + Second.ToString() + Format_Secounds + " ";
                    Return_Block_Count = Return_Block_Count + 1;
                }
            }

            return Return_Value;
        }
    }
}
