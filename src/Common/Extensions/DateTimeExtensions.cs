using System;

namespace Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Reads a date written by DateTime.ToString(); anything else gives defaultValue.
        /// </summary>
        public static DateTime ToDateTime(this string text, DateTime defaultValue)
        {
            DateTime result;
            return DateTime.TryParse(text, out result) ? result : defaultValue;
        }
    }
}
