namespace IA2Text;

// The field half of 009's C_/Chrome/ChromeParagraphExtractor.cs: the document it walks, and a paragraph's accessible.
internal partial class ChromeParagraphExtractor
{
    private readonly ChromeDocument _document;

    private partial class ParagraphInfo
    {
        public AccessibleTextInfo AccInfo { get; }
    }
}
