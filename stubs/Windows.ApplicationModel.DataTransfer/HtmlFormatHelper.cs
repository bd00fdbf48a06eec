// Stand-in for WinRT's Windows.ApplicationModel.DataTransfer.HtmlFormatHelper (not available to net48 here).
using System.Text;

namespace Windows.ApplicationModel.DataTransfer
{
    public static class HtmlFormatHelper
    {
        private const string HeaderFormat = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
        private const string Prefix = "<html><body>\r\n<!--StartFragment-->";
        private const string Suffix = "<!--EndFragment-->\r\n</body></html>";

        /// <summary>
        /// Wraps an HTML fragment in the clipboard's "HTML Format": a header whose StartHTML, EndHTML, StartFragment and
        /// EndFragment are the UTF-8 byte offsets, from the start of the whole string, of the HTML document and of the fragment in it.
        /// </summary>
        public static string CreateHtmlFormat(string htmlFragment)
        {
            htmlFragment ??= string.Empty;
            var headerLength = string.Format(HeaderFormat, 0, 0, 0, 0).Length; // ASCII: bytes = chars
            var startHtml = headerLength;
            var startFragment = startHtml + Encoding.UTF8.GetByteCount(Prefix);
            var endFragment = startFragment + Encoding.UTF8.GetByteCount(htmlFragment);
            var endHtml = endFragment + Encoding.UTF8.GetByteCount(Suffix);
            return string.Format(HeaderFormat, startHtml, endHtml, startFragment, endFragment) + Prefix + htmlFragment + Suffix;
        }
    }
}
