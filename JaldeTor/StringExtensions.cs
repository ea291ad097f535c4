using System.Net;
using System.Text.RegularExpressions;

namespace JaldeTor
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes HTML tags and decodes entities; null stays null.
        /// </summary>
        public static string StripHtml(this string html) =>
            html == null ? null : WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty));

        public static string SafeTrim(this string value) => value?.Trim();
    }
}
