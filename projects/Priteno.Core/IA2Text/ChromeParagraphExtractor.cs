namespace IA2Text;

// The fields of the partial ChromeParagraphExtractor: the document it walks, and a paragraph's accessible.
internal partial class ChromeParagraphExtractor
{
    private readonly ChromeDocument _document;

    private partial class ParagraphInfo
    {
        public AccessibleTextInfo AccInfo { get; }
    }
}
