// Stand-in for Word's primary interop assembly, Microsoft.Office.Interop.Word (not served by any registry here):
// the interfaces, event delegates and Wd* enums that the code calls, with the members it calls only (enum values as Word
// defines them). Word implements the interfaces inside its process; nothing here runs Word.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public interface Application : ApplicationEvents4_Event
    {
        Documents Documents { get; }
        Selection Selection { get; }
        Window ActiveWindow { get; }
        string Caption { get; set; }
        string Version { get; }
        string Build { get; }
        Options Options { get; }
        string UserName { get; set; }
        string UserInitials { get; set; }
        bool ScreenUpdating { get; set; }
        object WordBasic { get; }
        Microsoft.Office.Core.COMAddIns COMAddIns { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        UndoRecord UndoRecord { get; }
        Template NormalTemplate { get; }
        Templates Templates { get; }
        float PointsToPixels(float Points, object fVertical);
    }

    public interface Bookmark
    {
        string Name { get; }
        Range Range { get; }
        int Start { get; set; }
        int End { get; set; }
    }

    public interface Bookmarks : IEnumerable
    {
        int Count { get; }
        bool ShowHidden { get; set; }
        bool Exists(string Name);
        Bookmark this[object Index] { get; }
    }

    public interface Cell
    {
        Range Range { get; }
        int RowIndex { get; }
        int ColumnIndex { get; }
    }

    public interface Cells : IEnumerable
    {
        int Count { get; }
    }

    public interface Comment
    {
        Range Range { get; }
        string Author { get; set; }
    }

    // The decompiled WordInterop/Comments.cs compiled in holds Count; Add is the other member the code calls.
    public partial interface Comments
    {
        Comment Add(Range Range, object Text = null);
    }

    // Declared as COM interop (Word's IID) because the code calls its methods the way C# allows for COM only: leaving out `ref`.
    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface Document
    {
        Application Application { get; }
        object BuiltInDocumentProperties { get; }
        Paragraphs Paragraphs { get; }
        Words Words { get; }
        string Path { get; }
        Bookmarks Bookmarks { get; }
        string FullName { get; }
        Styles Styles { get; }
        Fields Fields { get; }
        Tables Tables { get; }
        InlineShapes InlineShapes { get; }
        Shapes Shapes { get; }
        Lists Lists { get; }
        bool TrackRevisions { get; set; }
        bool ShowRevisions { get; set; }
        bool Saved { get; set; }
        Range Content { get; }
        bool ReadOnly { get; }
        bool Final { get; set; }
        bool IsInAutosave { get; }
        Window ActiveWindow { get; }
        Windows Windows { get; }
        Variables Variables { get; }
        Range Range([Optional] ref object Start, [Optional] ref object End);
    }

    // DocumentEvents2's event delegates take no arguments (as DocumentEvents2_NewEventHandler, _OpenEventHandler,
    // _CloseEventHandler); the Word add-in names this one in a using alias.
    public delegate void DocumentEvents2_SaveEventHandler();

    public interface Documents : IEnumerable
    {
        int Count { get; }
    }

    public interface Field
    {
        WdFieldType Type { get; }
        Range Code { get; set; }
        Range Result { get; set; }
    }

    public interface Fields : IEnumerable
    {
        int Count { get; }
    }

    public interface Font
    {
        Shading Shading { get; }
        WdUnderline Underline { get; set; }
        float Size { get; set; }
        string Name { get; set; }
    }

    public interface Hyperlink
    {
        string Name { get; }
        Range Range { get; }
        string TextToDisplay { get; set; }
    }

    public interface Hyperlinks : IEnumerable
    {
        int Count { get; }
    }

    public interface InlineShape
    {
        OLEFormat OLEFormat { get; }
        Range Range { get; }
        LinkFormat LinkFormat { get; }
        float Height { get; set; }
        WdInlineShapeType Type { get; }
    }

    public interface InlineShapes : IEnumerable
    {
        int Count { get; }
    }

    public interface LinkFormat
    {
        string SourceFullName { get; set; }
    }

    public interface List
    {
        Range Range { get; }
        ListParagraphs ListParagraphs { get; }
    }

    public interface ListFormat
    {
        string ListString { get; }
        int ListLevelNumber { get; set; }
        WdListType ListType { get; }
    }

    public interface ListParagraphs : IEnumerable
    {
        int Count { get; }
        Paragraph this[int Index] { get; }
    }

    public interface Lists : IEnumerable
    {
        int Count { get; }
        List this[int Index] { get; }
    }

    public interface OLEFormat
    {
        string ClassType { get; set; }
    }

    public interface OMath
    {
        Range Range { get; }
        WdOMathType Type { get; set; }
    }

    public interface OMaths : IEnumerable
    {
        int Count { get; }
    }

    public interface Options
    {
        bool ReplaceSelection { get; set; }
    }

    public interface Paragraph
    {
        Range Range { get; }
        ParagraphFormat Format { get; set; }
        object Style { get; set; }
        Paragraph Next(object Count = null);
        Paragraph Previous(object Count = null);
        int ParaID { get; }
        int TextID { get; }
    }

    public interface ParagraphFormat
    {
        float LineSpacing { get; set; }
        WdLineSpacing LineSpacingRule { get; set; }
        int SpaceAfterAuto { get; set; }
        float SpaceAfter { get; set; }
        float SpaceBefore { get; set; }
        int SpaceBeforeAuto { get; set; }
        ParagraphFormat Duplicate { get; }
    }

    public interface Paragraphs : IEnumerable
    {
        int Count { get; }
        Paragraph First { get; }
        Paragraph Last { get; }
    }

    public interface Range
    {
        int Start { get; set; }
        int End { get; set; }
        string Text { get; set; }
        Document Document { get; }
        Font Font { get; set; }
        Paragraphs Paragraphs { get; }
        WdLanguageID LanguageID { get; set; }
        ParagraphFormat ParagraphFormat { get; set; }
        ListFormat ListFormat { get; }
        InlineShapes InlineShapes { get; }
        Tables Tables { get; }
        Cells Cells { get; }
        object Style { get; set; }
        Range Duplicate { get; }
        Application Application { get; }
        Hyperlinks Hyperlinks { get; }
        Comments Comments { get; }
        int NoProofing { get; set; }
        WdStoryType StoryType { get; }
        Fields Fields { get; }
        OMaths OMaths { get; }
        Words Words { get; }
        Sentences Sentences { get; }
        Revisions Revisions { get; }
        int Move(object Unit = null, object Count = null);
        int MoveWhile(object Cset, object Count = null);
        int MoveStart(object Unit = null, object Count = null);
        int MoveEnd(object Unit = null, object Count = null);
        int MoveEndWhile(object Cset, object Count = null);
        void DetectLanguage();
        dynamic get_Information(WdInformation Type);
        void Select();
        Range Next(object Unit = null, object Count = null);
        Range Previous(object Unit = null, object Count = null);
        int StartOf(object Unit = null, object Extend = null);
        int EndOf(object Unit = null, object Extend = null);
        bool InRange(Range Range);
        int Expand(object Unit = null);
        void SetRange(int Start, int End);
        void Collapse(object Direction = null);
        bool IsEqual(Range Range);
    }

    public interface Revision
    {
        Range Range { get; }
        WdRevisionType Type { get; }
    }

    public interface Revisions : IEnumerable
    {
        int Count { get; }
    }

    public interface RevisionsFilter
    {
        WdRevisionsView View { get; set; }
        WdRevisionsMarkup Markup { get; set; }
    }

    public interface Row
    {
    }

    // Declared as COM interop (Word's IID) because the code calls its methods the way C# allows for COM only: leaving out `ref`.
    [ComImport, Guid("00020975-0000-0000-C000-000000000046")]
    public interface Selection
    {
        object get_Style();
        void set_Style(ref object prop);
        WdStoryType StoryType { get; }
        Tables Tables { get; }
        Document Document { get; }
        Range Range { get; }
        int Start { get; set; }
        int End { get; set; }
        Paragraphs Paragraphs { get; }
        string Text { get; set; }
        Range GoTo(ref object What, ref object Which, ref object Count, ref object Name);
        void TypeText(string Text);
        int Delete(ref object Unit, ref object Count);
        void InsertFile(string FileName, ref object Range, ref object ConfirmConversions, ref object Link, ref object Attachment);
        void TypeBackspace();
        void Collapse([Optional] ref object Direction);
    }

    public interface Sentences : IEnumerable
    {
        int Count { get; }
        Range First { get; }
    }

    public interface Shape
    {
        Range Anchor { get; }
        TextFrame TextFrame { get; }
    }

    public interface Shapes : IEnumerable
    {
        int Count { get; }
    }

    public interface Style
    {
        string NameLocal { get; set; }
    }

    public interface Styles : IEnumerable
    {
        int Count { get; }
        Style this[object Index] { get; }
    }

    public interface Table
    {
        Range Range { get; }
    }

    public interface Tables : IEnumerable
    {
        int Count { get; }
    }

    public interface Template
    {
        void Save();
        bool Saved { get; set; }
    }

    public interface Templates : IEnumerable
    {
        int Count { get; }
    }

    public interface TextFrame
    {
        int HasText { get; }
    }

    public interface UndoRecord
    {
        void StartCustomRecord(string Name = "");
        void EndCustomRecord();
    }

    public interface View
    {
        Application Application { get; }
        RevisionsFilter RevisionsFilter { get; }
        WdRevisionsView RevisionsView { get; set; }
        WdRevisionsMode RevisionsMode { get; set; }
        Zoom Zoom { get; }
        bool ShowInsertionsAndDeletions { get; set; }
    }

    public interface Variable
    {
        string Name { get; }
        string Value { get; set; }
    }

    public interface Variables : IEnumerable
    {
        Variable Add(string Name, [Optional] ref object Value);
    }

    public interface Window
    {
        View View { get; }
        bool Active { get; }
        Document Document { get; }
        Application Application { get; }
        string Caption { get; set; }
        Selection Selection { get; }
        int Hwnd { get; }
        void ScrollIntoView(object obj, ref object Start);
        void SetFocus();
        object RangeFromPoint(int x, int y);
        void GetPoint(out int ScreenPixelsLeft, out int ScreenPixelsTop, out int ScreenPixelsWidth, out int ScreenPixelsHeight, object obj);
    }

    public interface Windows : IEnumerable
    {
        int Count { get; }
    }

    public interface Words : IEnumerable
    {
        int Count { get; }
    }

    public interface Zoom
    {
        int Percentage { get; set; }
    }

    public enum WdBuiltInProperty
    {
        wdPropertyWords = 15,
    }

    public enum WdBuiltinStyle
    {
        wdStyleHeading1 = -2,
        wdStyleHeading2 = -3,
        wdStyleHeading3 = -4,
        wdStyleHeading4 = -5,
        wdStyleHeading5 = -6,
        wdStyleHeading6 = -7,
        wdStyleHeading7 = -8,
        wdStyleHeading8 = -9,
        wdStyleHeading9 = -10,
    }

    public enum WdColor
    {
        wdColorAutomatic = -16777216,
    }

    public enum WdConstants
    {
        wdUndefined = 9999999,
        wdBackward = -1073741823,
    }

    public enum WdFieldType
    {
        wdFieldTOC = 13,
    }

    public enum WdGoToItem
    {
        wdGoToLine = 3,
    }

    public enum WdInformation
    {
        wdActiveEndPageNumber = 3,
        wdFirstCharacterLineNumber = 10,
    }

    public enum WdInlineShapeType
    {
    }

    public enum WdLanguageID
    {
        wdEnglishUS = 1033,
        wdEnglishUK = 2057,
        wdEnglishAUS = 3081,
        wdEnglishCanadian = 4105,
        wdEnglishNewZealand = 5129,
        wdEnglishIreland = 6153,
        wdEnglishSouthAfrica = 7177,
        wdEnglishJamaica = 8201,
        wdEnglishCaribbean = 9225,
        wdEnglishBelize = 10249,
        wdEnglishTrinidadTobago = 11273,
        wdEnglishZimbabwe = 12297,
        wdEnglishPhilippines = 13321,
        wdEnglishIndonesia = 14345,
    }

    public enum WdLineSpacing
    {
        wdLineSpaceSingle = 0,
        wdLineSpace1pt5 = 1,
        wdLineSpaceDouble = 2,
        wdLineSpaceAtLeast = 3,
        wdLineSpaceExactly = 4,
        wdLineSpaceMultiple = 5,
    }

    public enum WdListType
    {
        wdListNoNumbering = 0,
    }

    public enum WdMovementType
    {
        wdExtend = 1,
    }

    public enum WdOMathType
    {
    }

    public enum WdOMathVertAlignType
    {
        wdOMathVertAlignCenter = 0,
    }

    public enum WdRevisionType
    {
        wdRevisionDelete = 2,
    }

    public enum WdRevisionsMarkup
    {
        wdRevisionsMarkupNone = 0,
        wdRevisionsMarkupSimple = 1,
        wdRevisionsMarkupAll = 2,
    }

    public enum WdRevisionsMode
    {
        wdBalloonRevisions = 0,
    }

    public enum WdRevisionsView
    {
        wdRevisionsViewFinal = 0,
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
    }

    public enum WdUnderline
    {
        wdUnderlineNone = 0,
    }

    public enum WdUnits
    {
        wdCharacter = 1,
        wdSentence = 3,
        wdParagraph = 4,
    }
}
