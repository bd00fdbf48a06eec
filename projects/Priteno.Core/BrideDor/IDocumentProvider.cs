using System.Threading.Tasks;
using MelmeFen.Realtime.ApiClasses;
using TelroRia.SDK.Model;

namespace BrideDor
{
    /// <summary>
    /// An editor whose whole document can be read for a report.
    /// </summary>
    public interface IDocumentProvider
    {
        Task<DocumentInfo> GetDocumentAsync();
    }

    /// <summary>
    /// A document's text with what a report needs to know about it.
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(string text, ApiStyleEnum? writingStyle, long? documentType, ApiLanguageEnum language, DocumentMetadataRequest metadata, int wordCount)
        {
            Text = text;
            WritingStyle = writingStyle;
            DocumentType = documentType;
            Language = language;
            Metadata = metadata;
            WordCount = wordCount;
        }

        public string Text { get; }

        public ApiStyleEnum? WritingStyle { get; }

        public long? DocumentType { get; }

        public ApiLanguageEnum Language { get; }

        public DocumentMetadataRequest Metadata { get; }

        public int WordCount { get; }
    }
}
