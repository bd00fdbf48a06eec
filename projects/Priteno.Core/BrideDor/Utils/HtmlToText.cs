using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace BrideDor.Utils
{
    /// <summary>
    /// Turns HTML into the plain text it shows, for typing it where HTML can't be pasted.
    /// </summary>
    public static class HtmlToText
    {
        private const string NewLine = "\r\n";

        // Elements whose content is not shown, and comments.
        private static readonly Regex Hidden = new Regex(@"<(script|style|head)\b[^>]*>.*?</\1\s*>|<!--.*?-->", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)[^>]*>|<[^>]*>");
        private static readonly Regex Whitespace = new Regex(@"\s+");

        private static readonly HashSet<string> Blocks = new HashSet<string>
        {
            "p", "div", "li", "ul", "ol", "h1", "h2", "h3", "h4", "h5", "h6", "tr", "table", "blockquote", "pre"
        };

        /// <summary>
        /// Converts HTML to text: tags are dropped, each paragraph or other block (p, div, li, h1…h6, tr, …) starts a new line
        /// and &lt;br&gt; breaks the line (line breaks are "\r\n"); runs of whitespace in the text show as one space, and
        /// entities are decoded. Script, style and head contents and comments are left out. The text may end with a line break.
        /// </summary>
        public static string ConvertHtml(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            html = Hidden.Replace(html, string.Empty);
            var text = new StringBuilder();
            var position = 0;

            foreach (Match tag in Tag.Matches(html))
            {
                AppendText(text, html.Substring(position, tag.Index - position));
                position = tag.Index + tag.Length;

                var name = tag.Groups[2].Value.ToLowerInvariant();
                if (name == "br")
                {
                    TrimEndSpace(text);
                    text.Append(NewLine);
                }
                else if (Blocks.Contains(name))
                {
                    TrimEndSpace(text);
                    if (text.Length > 0 && text[text.Length - 1] != '\n')
                    {
                        text.Append(NewLine);
                    }
                }
            }

            AppendText(text, html.Substring(position));
            return text.ToString();
        }

        private static void AppendText(StringBuilder text, string html)
        {
            var collapsed = Whitespace.Replace(html, " ");
            if (collapsed.StartsWith(" ") && (text.Length == 0 || text[text.Length - 1] == ' ' || text[text.Length - 1] == '\n'))
            {
                collapsed = collapsed.Substring(1);
            }

            text.Append(WebUtility.HtmlDecode(collapsed));
        }

        private static void TrimEndSpace(StringBuilder text)
        {
            while (text.Length > 0 && text[text.Length - 1] == ' ')
            {
                text.Length--;
            }
        }
    }
}
