/*
 * Formats and parses the two-digit parts of "mm:ss" times.
 */
using System;

namespace BoxingTimerNew
{
    public class TextHelper
    {
        /// <summary>
        /// Pads only one-character results: 5 gives "05", 12 stays "12".
        /// </summary>
        public static string TimeAddZero(int value)
        {
            var stringValue = value.ToString();
            if (stringValue.Length == 1)
            {
                return $"0{stringValue}";
            }
            else return stringValue;            
        }

        /// <summary>
        /// Splits on ':' and trims leading zeros, so "00" becomes empty and yields 0, and ("03:07",
        /// 1) yields 7.
        /// </summary>
        public static int TimeGetInt(string value, int index)
        {
            var result = value.Split(':')[index].TrimStart('0');
            if (!string.IsNullOrEmpty(result))            
                    return int.Parse(result);           
            else
                return 0;
            
        }
    }
}
