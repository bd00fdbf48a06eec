// Stand-in for WinRT's Windows.ApplicationModel.DataTransfer.DataPackage (not available to net48 here): the HTML and text it carries.
namespace Windows.ApplicationModel.DataTransfer
{
    /// <summary>The content to put on the clipboard.</summary>
    public sealed class DataPackage
    {
        internal string HtmlFormat { get; private set; }

        internal string Text { get; private set; }

        /// <summary>Sets the HTML, in the clipboard's "HTML Format" (see <see cref="HtmlFormatHelper.CreateHtmlFormat"/>).</summary>
        public void SetHtmlFormat(string value) => HtmlFormat = value;

        /// <summary>Sets the plain text.</summary>
        public void SetText(string value) => Text = value;
    }
}
