using System.Collections.Generic;
using System.Linq;

namespace EApp.Utils
{
    public static class Utility
    {
        /// <summary>
        /// Splits a comma-separated form value, such as the values of several inputs posted under
        /// one name. Empty entries are kept, so that lists posted side by side stay aligned.
        /// </summary>
        public static List<string> ConvertStringToList(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new List<string>();
            }
            return value.Split(',').Select(o => o.Trim()).ToList();
        }

        public static List<decimal> ConvertStringToListDecimal(string value)
        {
            return ConvertStringToList(value).Select(o => ConvertUtil.ToDecimal(o)).ToList();
        }
    }
}
