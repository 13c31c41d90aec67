/*
 * Joins list elements into one string with a separator, optionally substituting each element into
 * a pattern at "@element".
 */
namespace Postgresql.FileBrowser.Common
{
    using System.Collections;

    public static class ListExtension
    {
        public static string ToFormatString(this IList list, string separator, string elementPattern = null)
        {
            var result = "";
            foreach (var element in list)
            {
                if (elementPattern == null)
                    result += string.Format("{0}{1}", element, separator);
                else
                    result += string.Format("{0}{1}", elementPattern.Replace("@element", (string)element), separator);
            }

            // Strips the trailing separator, e.g. ["a","b"] with ", " gives "a, b, " and then "a,
            // b"; an empty list stays empty.
            if (result.Length >= separator.Length)
                result = result.Remove(result.Length - separator.Length);

            return result;
        }
    }
}
