/*
 * Read-only view of a document tag, giving its colour, text, category, suggestions and positions
 * both relative and in the document. It is extended with report, help, hash, URL, rephrase,
 * premium and example data. OverlappingLevel is the only settable property. Positions can be
 * changed through AdjustPosition and AdjustPositionOfUnderlyingTag, and CreateCopy returns a tag
 * with new text.
 */
using System.Collections.Generic;
using System.Drawing;
using TelroRia.SDK.Model;

namespace MelmeFen.Realtime
{
    public interface IExtendedDocTag
    {
        // From DocTag
        Color Color { get; }
        string Text { get; }
        string Category { get; }
        string Subcategory { get; }
        int StartPos { get; }
        int EndPosInDoc { get; }
        int StartPosInDoc { get; }
        int EndPos { get; }
        List<string> Suggestions { get; }

        // Extended Doc Tag
        string Report { get; }
        string Id { get; }
        bool Invisible { get; }
        string Hint { get; }
        string HelpId { get; }
        string HashId { get; }
        long? HelpArticleId { get; }
        List<string> Urls { get; }
        string RealtimeCategory { get; }
        Color RealtimeColor { get; }
        string RephraseContext { get; }
        string RephraseModel { get; }
        PremiumDocTagState PremiumState { get; }
        ExampleReplacement Example { get; }
        bool AllowOverlaps { get; }

        int OverlappingLevel { get; set; }

        void AdjustPosition(int start, int end);
        void AdjustPositionOfUnderlyingTag(int start, int end);
        IExtendedDocTag CreateCopy(string text);
        void SetReportAndHelpId(string report, string helpId);
    }
}
