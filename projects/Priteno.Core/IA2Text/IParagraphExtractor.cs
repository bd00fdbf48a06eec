using System.Collections.Generic;

namespace IA2Text;

/// <summary>
/// Walks a document's accessible tree and yields its paragraphs, by the rules of one kind of editor.
/// </summary>
internal interface IParagraphExtractor
{
    IEnumerable<IA2Paragraph> GetParagraphs();
}
