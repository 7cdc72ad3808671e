using System;
using System.Globalization;

namespace EApp.Utils
{
    /// <summary>
    /// Converts form and API values. A null, empty or unreadable value gives the type's default
    /// instead of an exception, since callers convert fields that may not have been posted.
    /// </summary>
    public static class ConvertUtil
    {
        public const string DateFormat = "dd/MM/yyyy";

        public static int ToInt32(object value)
        {
            try
            {
                return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static decimal ToDecimal(object value)
        {
            try
            {
                return value == null ? 0 : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static double ToDouble(object value)
        {
            try
            {
                return value == null ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static DateTime ToDateTime(string value)
        {
            DateTime date;
            return DateTime.TryParseExact((value ?? string.Empty).Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date
                : default(DateTime);
        }
    }
}
