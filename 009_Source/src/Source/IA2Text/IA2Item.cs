/*
 * Parses an IAccessible2 attribute string of semicolon-separated name:value pairs into a
 * dictionary, undoing backslash escapes.
 */
using IAccessible2Lib;
using ManagedIAccessible2;
using System;
using System.Text.RegularExpressions;

namespace IA2Text;

internal static class IA2AttributesParser
{
    private static readonly char[] AttributeNameValueSeparator = new char[] { ':' };
    private static readonly char[] EscapableChars = new char[] { '\\', ':', ',', '=', ';' };

    public static System.Collections.Generic.Dictionary<string, string> ParseAttributes(string attributes)
    {
        System.Collections.Generic.Dictionary<string, string> dict = new();
        if (!string.IsNullOrEmpty(attributes))
        {
            attributes = attributes.TrimEnd(';');
            // Splits only on semicolons not preceded by a backslash. Example: "a:1;b:x\;y;" gives
            // a=1 and b=x;y.
            string[] array = Regex.Split(attributes, @"(?<!\\);");
            foreach (string attribute in array)
            {
                // Splits at the first colon only; an entry without a colon gets a null value, and
                // a repeated name keeps its last value.
                string[] array2 = attribute.Split(AttributeNameValueSeparator, 2);
                string name = Unescape(array2[0]);
                string value = array2.Length > 1 ? Unescape(array2[1]) : null;
                dict[name] = value;
            }
        }
        return dict;
    }

    private static string Unescape(string input)
    {
        foreach (char ch in EscapableChars)
        {
            input = input.Replace(@"\" + ch, ch.ToString());
        }
        return input;
    }
}
