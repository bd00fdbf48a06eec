/*
 * Wraps a Word Range, which is the busiest type among these wrappers: it passes position, text and
 * movement calls through to Word, hands out wrapped child objects, and implements IRange so shared
 * text code can work against it. Child properties go to Word on every read and return wrapper
 * objects, and the methods here dispose the ones they take with using blocks. Revision detection
 * has two paths. From Office 2013 on, HasRevisions compares Text against the text read while
 * markup is briefly hidden by TryGetReducedText. Otherwise LegacyHasRevisionsImpl checks the
 * inline display setting and then the revision count.
 */
using System;
using PRITENOTextObjectModel;

using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
    public class ManagedRange : ManagedObject, IRange, IDisposable
    {
        public Range ManagedObject => InnerObject as Range;

        /// <summary>
        /// Start and End are character positions in the story, and setting either one moves that
        /// endpoint in Word at once.
        /// </summary>
        public int Start
        {
            get
            {
                return ManagedObject.Start;
            }
            set
            {
                ManagedObject.Start = value;
            }
        }
        public int End
        {
            get
            {
                return ManagedObject.End;
            }
            set
            {
                ManagedObject.End = value;
            }
        }

        public string Text
        {
            get
            {
                return ManagedObject.Text;
            }
            set
            {
                ManagedObject.Text = value;
            }
        }

        /// <summary>
        /// Document is wrapped with the origin tag rng, as are Paragraphs and Application below.
        /// </summary>
        public ManagedDocument Document => Wrap(ManagedObject.Document, x => new ManagedDocument(x, origin: "rng"));

        public ManagedFont Font => Wrap(ManagedObject.Font, x => new ManagedFont(x));

        public ManagedParagraphs Paragraphs => Wrap(ManagedObject.Paragraphs, x => new ManagedParagraphs(x, "rng"));

        public WdLanguageID LanguageID => ManagedObject.LanguageID;

        public ManagedParagraphFormat ParagraphFormat => Wrap(ManagedObject.ParagraphFormat, x => new ManagedParagraphFormat(x));

        public ManagedListFormat ListFormat => Wrap(ManagedObject.ListFormat, x => new ManagedListFormat(x));

        public ManagedInlineShapes InlineShapes => Wrap(ManagedObject.InlineShapes, x => new ManagedInlineShapes(x));

        public ManagedTables Tables => Wrap(ManagedObject.Tables, x => new ManagedTables(x));

        public ManagedCells Cells => Wrap(ManagedObject.Cells, x => new ManagedCells(x));

        public ManagedStyle Style => Wrap(ManagedObject.Style as Style, x => new ManagedStyle(x));

        /// <summary>
        /// Returns a new range over the same span that moves independently of this one. The origin
        /// tag becomes duplicate plus the argument, so Duplicate("x") is tagged duplicatex. The
        /// caller owns the copy and should dispose it.
        /// </summary>
        public ManagedRange Duplicate(string origin = "")
        {
            return new ManagedRange(ManagedObject.Duplicate, "duplicate" + origin);
        }

        public ManagedApplication Application => Wrap(ManagedObject.Application, x => new ManagedApplication(x, true, "rng"));

        public ManagedHyperlinks Hyperlinks => Wrap(ManagedObject.Hyperlinks, x => new ManagedHyperlinks(x));

        public ManagedComments Comments => Wrap(ManagedObject.Comments, x => new ManagedComments(x));

        public int NoProofing
        {
            get
            {
                return ManagedObject.NoProofing;
            }
            set
            {
                ManagedObject.NoProofing = value;
            }
        }

        public WdStoryType StoryType => ManagedObject.StoryType;

        public ManagedFields Fields => Wrap(ManagedObject.Fields, x => new ManagedFields(x));
        public ManagedOMaths OMaths => Wrap(ManagedObject.OMaths, x => new ManagedOMaths(x));

        public ManagedWords Words => Wrap(ManagedObject.Words, x => new ManagedWords(x));

        public ManagedSentences Sentences => new ManagedSentences(ManagedObject.Sentences);

        public ManagedRevisions Revisions => Wrap(ManagedObject.Revisions, x => new ManagedRevisions(x));

        /// <summary>
        /// Origin defaults to an empty tag, and true goes to the base constructor.
        /// </summary>
        public ManagedRange(Range comObject, string origin = "") : base(comObject, true, origin) { }

        /// <summary>
        /// Move collapses the range and shifts it by count units. Like the other Move calls, it
        /// returns how many units Word actually moved, which can be fewer than asked for at the
        /// edge of a story.
        /// </summary>
        public int Move(WdUnits unit, int count)
        {
            return ManagedObject.Move(unit, count);
        }

        /// <summary>
        /// Moves while the next characters belong to cset, up to count characters; a negative count
        /// moves backward.
        /// </summary>
        public int MoveWhile(string cset, int count)
        {
            return ManagedObject.MoveWhile(cset, count);
        }

        public int MoveStart(WdUnits unit, int count)
        {
            return ManagedObject.MoveStart(unit, count);
        }

        public int MoveEnd(WdUnits unit, int count)
        {
            return ManagedObject.MoveEnd(unit, count);
        }

        public void DetectLanguage()
        {
            ManagedObject.DetectLanguage();
        }

        /// <summary>
        /// Returns Word's Information value for the key as T, so the caller must pick the T that
        /// matches the kind of value Word gives for that key.
        /// </summary>
        public T get_Information<T>(WdInformation wdInformation)
        {
            return ManagedObject.get_Information(wdInformation);
        }

        /// <summary>
        /// The page number of the range's active end, read as an int.
        /// </summary>
        public int ActiveEndPageNumber => get_Information<int>(WdInformation.wdActiveEndPageNumber);

        public int FirstCharacterLineNumber => get_Information<int>(WdInformation.wdFirstCharacterLineNumber);

        public void Select()
        {
            // NotifyBeginScrollIntoView and NotifyEndScrollIntoView are the equivalent of
            // hacking the window by setting the Left and Top properties to prevent it from
            // auto-scrolling, but more efficient.
            ManagedWindow.NotifyBeginScrollIntoView();
            // The try/finally makes NotifyEndScrollIntoView run even if Select throws, so every
            // Begin call is matched by an End.
            try
            {
                ManagedObject.Select();
            }
            finally
            {
                ManagedWindow.NotifyEndScrollIntoView();
            }
        }

        /// <summary>
        /// Next and Previous return the count-th unit after or before this range as a new wrapped
        /// range and leave this range unchanged.
        /// </summary>
        public ManagedRange Next(WdUnits unit, int count = 1)
        {
            return Wrap(ManagedObject.Next(unit, count), x => new ManagedRange(x));
        }

        public ManagedRange Previous(WdUnits unit, int count = 1)
        {
            return Wrap(ManagedObject.Previous(unit, count), x => new ManagedRange(x));
        }

        /// <summary>
        /// StartOf and EndOf move to the start or end of the given unit, or extend to it, depending
        /// on extend, and return the number of characters moved.
        /// </summary>
        public int StartOf(WdUnits unit, WdMovementType extend)
        {
            return ManagedObject.StartOf(unit, extend);
        }

        public int EndOf(WdUnits unit, WdMovementType extend)
        {
            return ManagedObject.EndOf(unit, extend);
        }

        /// <summary>
        /// True when this range lies entirely inside range; the argument must not be null.
        /// </summary>
        public bool InRange(ManagedRange range)
        {
            return ManagedObject.InRange(range.ManagedObject);
        }

        /// <summary>
        /// Grows the range to whole units and returns the number of characters added.
        /// </summary>
        public int Expand(WdUnits unit)
        {
            return ManagedObject.Expand(unit);
        }

        public void SetRange(int start,int end)
        {
            ManagedObject.SetRange(start, end);
        }

        /// <summary>
        /// Collapses to an insertion point, at the start by default, so that afterwards Start
        /// equals End.
        /// </summary>
        public void Collapse(WdCollapseDirection direction = WdCollapseDirection.wdCollapseStart)
        {
            ManagedObject.Collapse(direction);
        }

        /// <summary>
        /// Passing true for useLegacyImplementation forces the older check even on 2013 or newer.
        /// </summary>
        public bool HasRevisions(bool useLegacyImplementation = false)
        {
            // Outlook doesn't support revisions
            if (OfficeVersion.IsOutlook)
                return false;

            // Word 2013 broke compability with its object model: ShowInsertionsAndDeletionsInline
            // doesn't seem to have any effect anymore.
            // So we have to implement the checks differently;
            if (OfficeVersion.Is2013OrNewer && !useLegacyImplementation)
            {
                // The && reads Text only after TryGetReducedText has restored full markup, so Text
                // here is the marked-up text, and any difference means revisions are present. When
                // no reduced text can be obtained, the result is false.
                return TryGetReducedText(out string reducedText) && reducedText != Text;
            }
            else
            {
                return LegacyHasRevisionsImpl();
            }
        }

        /// <summary>
        /// Gives the range text as it reads with revision markup hidden. It returns false with null
        /// whenever the document does not show revisions, there is no active window, the view shows
        /// the final version, or markup is not set to all.
        /// </summary>
        public bool TryGetReducedText(out string reducedText)
        {
            if (OfficeVersion.Is2013OrNewer)
            {
                using (var document = Document)
                {
                    if (document.ShowRevisions)
                    {
                        using (var window = document.ActiveWindow)
                        {
                            if (window != null)
                            {
                                using (var view = window.View)
                                {
                                    if (view.RevisionsView != WdRevisionsView.wdRevisionsViewFinal)
                                    {
                                        using (var filter = view.RevisionsFilter)
                                        {
                                            // This will only get exceuted when we have revisions
                                            // present (and nothing done about them), so what follows is correct.
                                            if (filter.Markup == WdRevisionsMarkup.wdRevisionsMarkupAll)
                                            {
                                                // Markup is switched off only for the single Text
                                                // read, and the finally block turns it back on
                                                // before the method returns, so the display is left
                                                // as it was found even if reading Text throws.
                                                filter.Markup = WdRevisionsMarkup.wdRevisionsMarkupNone;
                                                try
                                                {
                                                    reducedText = Text;
                                                    return true;
                                                }
                                                finally
                                                {
                                                    filter.Markup = WdRevisionsMarkup.wdRevisionsMarkupAll;
                                                }
                                            };
                                        }
                                    }
                                }
                            }
                        }
                    };
                }
            }
            // Every branch that did not read the text ends here.
            reducedText = null;
            return false;
        }

        private bool LegacyHasRevisionsImpl()
        {
            // This is the old implementation; not used with Word 2013. The new one produces
            // fewer false positives and works in the presence of table of contents (probably
            // most fields).

            try
            {
                // Any exception while querying the document is swallowed, and the check falls
                // through to counting revisions.
                using (var doc = Document)
                {
                    if (!doc.ShowInsertionsAndDeletionsInline)
                        return false;
                }
            }
            catch { }

            // The Revisions wrapper is disposed once Count has been read.
            using (var revisions = Revisions)
            {
                return revisions.Count > 0;
            }
        }

        /// <summary>
        /// Any list type other than wdListNoNumbering, bullets included, counts as a list item, and
        /// the ListFormat wrapper is disposed after the read.
        /// </summary>
        public bool IsListItem
        {
            get
            {
                using (var format = ListFormat)
                {
                    return format.ListType != WdListType.wdListNoNumbering;
                }
            }
        }

        public bool IsEqual(ManagedRange range)
        {
            return ManagedObject.IsEqual(range.ManagedObject);
        }

        public ManagedRange GetContainingSentence()
        {
            // The method works on a duplicate so that this range is not changed. The caller owns
            // the returned range.
            var sentence = Duplicate();
            sentence.Expand(WdUnits.wdSentence);
            // Word sentences include trailing spaces and the paragraph mark, which TrimEnd strips.
            sentence.TrimEnd();
            return sentence;
        }

        public void TrimEnd()
        {
            // Pulls End back over any run of tab, line feed, vertical tab, form feed, carriage
            // return or space, going as far as needed. For example, a range ending in a period, a
            // space and a paragraph mark loses its last two characters.
            ManagedObject.MoveEndWhile("\t\n\v\f\r ", WdConstants.wdBackward);
        }

        #region IRange
        IApplication IRange.Application => Application;

        IDocument IRange.Document => Document;

        /// <summary>
        /// These IRange answers are fixed values: the range is writable and live, and the distance
        /// between its endpoints can always be computed.
        /// </summary>
        bool IRange.IsReadOnly => false;

        bool IRange.IsLive => true;

        bool IRange.CanGetDistanceBetweenEndpoints => true;
        /// <summary>
        /// Work on this range runs through the main-thread task runner.
        /// </summary>
        ITaskRunner IRange.TaskRunner => OfficeEnvironment.MainThreadTaskRunner;

        /// <summary>
        /// other must be a ManagedRange, and any other IRange throws InvalidCastException at the
        /// cast; the same holds for InRange below.
        /// </summary>
        bool IRange.IsEqual(IRange other)
        {
            return IsEqual((ManagedRange)other);
        }

        bool IRange.InRange(IRange other)
        {
            return InRange((ManagedRange)other);
        }

        /// <summary>
        /// Returns the signed distance in characters between the chosen endpoints. A source Start
        /// of 10 against a target End of 25 gives -15, so a negative result means the source
        /// endpoint lies before the target one, and zero means they coincide.
        /// </summary>
        int IRange.CompareEndpoints(RangeEndpoint srcEndPoint, IRange targetRange, RangeEndpoint targetEndPoint)
        {
            var start = (srcEndPoint == RangeEndpoint.Start ? Start : End);
            var targetStart = (targetEndPoint == RangeEndpoint.Start ? targetRange.Start : targetRange.End);
            return start - targetStart;
        }

        /// <summary>
        /// IRange moves always count in characters.
        /// </summary>
        int IRange.MoveEnd(int count)
        {
            return MoveEnd(WdUnits.wdCharacter, count);
        }
        #endregion
    }
}
