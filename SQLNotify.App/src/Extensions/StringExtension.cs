/*
 * Hashes the UTF-8 bytes of a string with MD5 and writes two lowercase hex digits per byte, 32 in
 * all; "abc" gives 900150983cd24fb0d6963f7d28e17f72.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SQLNotify.App.Extensions
{
    public static class StringExtension
    {
        /// <summary>Lowercase hex MD5 of the UTF-8 text.</summary>
        public static string ToMD5(this string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
