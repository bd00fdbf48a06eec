/*
 * Converts Word ranges into plain text plus position maps. It uses two approaches.
 * GetTextOffsetMapForRange and its async form pair a range's text with its deleted revisions.
 * GetText walks every paragraph, building the string and recording TOC, table, list, heading and
 * embedded Excel formatting, then wraps the result with inline deletions. GetText fills a shared
 * ParagraphContext in a fixed order: the TOC span, table and inline-shape spans, then the
 * paragraph walk that appends text. A final table pass needs the finished text to map document
 * positions to string offsets. The remaining helpers build document keys, pick a selection mode,
 * replace range text under track changes and move ranges by visible characters.
 */
using log4net;
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using CalnoVex;
using MelmeFen;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;
using MelmeFen.ViewModels;
using MelmeFen.ViewModels.Interfaces;

using Range = ManagedOffice.ManagedRange;
using ApplicationOffice = Microsoft.Office.Interop.Word.Application;

namespace MelmeFen.TextPositionMaps
{
    /// <summary>
    /// Static helpers over the managed Word wrappers; the range-movement methods at the end are
    /// extension methods on ManagedRange.
    /// </summary>
    public static class WordUtils
    {
        /// <summary>
        /// Logger used at the end of GetText for the text length and the per-language paragraph
        /// counts.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger("");

        /// <summary>
        /// Start and end document positions of a floating shape's anchor, gathered by GetText for
        /// shapes that lie inside the processed range.
        /// </summary>
        private class TextShapeAnchor
        {
            public int Start { get; set; }
            public int End { get; set; }
        }

        /// <summary>
        /// Blocking entry point: passing runSynchronously=true means the implementation never
        /// awaits a yield, so GetResult returns without waiting on other work; cancellation cannot
        /// be requested here.
        /// </summary>
        public static ITextOffsetMap GetTextOffsetMapForRange(ManagedRange range, bool useRevisions, bool useLegacyImplementation = false)
        {
            // use a version of the internal implementation that runs synchronously to save copying all the
            // code for a second time
            return GetTextOffsetMapForRangeImpl(range, useRevisions, CancellationToken.None, useLegacyImplementation, true).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Async entry point that never takes the legacy path on Word 2013 or newer; in the legacy
        /// path it yields and checks ct after each revision.
        /// </summary>
        public static Task<ITextOffsetMap> GetTextOffsetMapForRangeAsync(ManagedRange range, bool useRevisions, CancellationToken ct)
        {
            return GetTextOffsetMapForRangeImpl(range, useRevisions, ct, false, false);
        }

        /// <summary>
        /// Chooses between three results: a revision-unaware map (revisions disabled, not
        /// requested, or running in Outlook), a TextOffsetMap built from full and reduced text on
        /// Word 2013+, or a LegacyTextOffsetMap built by measuring each delete revision against the
        /// range text.
        /// </summary>
        private static async Task<ITextOffsetMap> GetTextOffsetMapForRangeImpl(ManagedRange range, bool useRevisions, CancellationToken ct, bool useLegacyImplementation, bool runSynchronously)
        {
            // In Outlook, word modifies the body text of the active item when text changes to conform to a schema, and this
            // breaks the updating of the item text on PDA change, so we use a text unaware of revisions in this case
            // On PDA change we remove all revisions, but we still must use an unaware revision text now
            // When text is edited and there is a revision on a hyperlink in a line, after the revision is removed on PDA change
            // word creates a field url, so there will be a mismatch.
            if (DebugFeatureToggle.DontUseRevisions || !useRevisions || OfficeVersion.IsOutlook)
                return GetTextOffsetMapForRangeWithoutRevisions(range);

            // Full range text, including deleted revision text; every later branch measures
            // offsets against this string.
            string origText = range.Text;

            // On newer Word the range supplies a reduced text itself, so no per-revision walk is
            // needed; both strings go to TextOffsetMap to relate their offsets.
            if (OfficeVersion.Is2013OrNewer && !useLegacyImplementation)
            {
                string adjustedText = null;
                range.TryGetReducedText(out adjustedText);

                return new TextOffsetMap(origText, adjustedText);
            }
            
            // Starts with the whole text; each delete revision below adds a string-offset span
            // that the map treats as removed.
            var textOffsetMap = new LegacyTextOffsetMap(origText);

            if (!String.IsNullOrEmpty(origText))
            {
                // Find all revisions in rng and update text accordingly
                using (var revisions = range.Revisions)
                {
                    if (revisions != null && revisions.Count > 0)
                    {
                        // Bounds of the whole range being mapped, despite the names; revisions are
                        // clipped to these.
                        var paragraphStart = range.Start;
                        var paragraphEnd = range.End;

                        using (var doc = range.Document)
                        {
                            foreach (ManagedRevision revision in revisions)
                            {
                                using (revision)
                                {
                                    if (revision.Type == WdRevisionType.wdRevisionDelete)
                                    {
                                        using (var revRange = revision.Range)
                                        {
                                            var revStart = revRange.Start;
                                            var revEnd = revRange.End;

                                            //Skip if this revision doesn't intersect with the paragraph
                                            if (revEnd < paragraphStart || revStart > paragraphEnd || revStart == revEnd)
                                                continue;

                                            // We may have found a delete extending to the previous paragraph, but
                                            // we only need the part within this paragraph.
                                            if (revStart < paragraphStart)
                                            {
                                                // Moving revRange itself, not only the local copy,
                                                // makes revRange.Text below cover only the in-range
                                                // part of the deletion.
                                                revRange.Start = paragraphStart;
                                                revStart = paragraphStart;
                                            }

                                            int paragraphText;
                                            // String offset of the deletion is the length of the
                                            // text from range start to the revision start, not the
                                            // position difference. Example: range 100..200,
                                            // revision 120..130 with 10 deleted characters; if
                                            // text 100..120 has 20 characters, the deletion is
                                            // recorded as 20..30.
                                            using (var rngStart = doc.Range(paragraphStart, revStart))
                                            {
                                                paragraphText = (rngStart.Text ?? string.Empty).Length;
                                            }

                                            // We may have found a delete extending beyond the end of the paragraph, but
                                            // we only need the part within this paragraph
                                            if (revEnd > paragraphEnd)
                                            {
                                                // Trims a deletion that runs past the range end, so
                                                // the deleted length counted below only includes
                                                // text inside the range.
                                                revRange.End = paragraphEnd;
                                                revEnd = paragraphEnd;
                                            }

                                            // Deleted text length, not position difference, sets
                                            // the span's size, matching how the start offset was
                                            // measured.
                                            var deletedText = revRange.Text;

                                            // Just to be on the safe side, ignore delete revisions if the text is empty.
                                            if (String.IsNullOrEmpty(deletedText))
                                                continue;

                                            var revEndText = paragraphText + deletedText.Length;

                                            textOffsetMap.AddDeletion(paragraphText, revEndText);
                                        }
                                    }
                                }

                                // Only the async path yields, once per revision of any type, and
                                // cancellation is checked right after resuming.
                                if (!runSynchronously)
                                {
                                    // Removing a lot of revisions will cause blocking while handling all the corresponding
                                    // COM events, so we yield regularly
                                    await TaskRunner.Instance.Yield();
                                    ct.ThrowIfCancellationRequested();
                                }
                            }
                        }
                    }
                }
            }

            return textOffsetMap;
        }

        /// <summary>
        /// String offsets equal positions in the raw range text; deletions stay in the text.
        /// </summary>
        public static ITextOffsetMap GetTextOffsetMapForRangeWithoutRevisions(ManagedRange range)
        {
            return new LegacyTextOffsetMap(range.Text);
        }

        /// <summary>
        /// For language IDs defined in WdLanguageID, matches by enum name: English needs a
        /// "wdEnglish" prefix, German needs "German" anywhere. Other IDs are treated as culture
        /// LCIDs and compared by two-letter ISO code. A failed culture lookup returns false, and
        /// any filter other than English or German also returns false.
        /// </summary>
        private static bool MatchesFilter(LanguageFilter filter, WdLanguageID language)
        {
            if (Enum.IsDefined(typeof(WdLanguageID), language))
            {
                switch (filter)
                {
                    case LanguageFilter.English:
                        return language.ToString().StartsWith("wdEnglish");
                    case LanguageFilter.German:
                        return language.ToString().Contains("German");
                }
            }
            else
            {
                string culture;
                try
                {
                    var c = CultureInfo.GetCultureInfo((int)language);
                    switch (filter)
                    {
                        case LanguageFilter.English:
                            culture = "en";
                            break;
                        case LanguageFilter.German:
                            culture = "de";
                            break;
                        default:
                            culture = null;
                            break;
                    }
                    return c.TwoLetterISOLanguageName == culture;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the full position map for rng. The includeHeaderFooter and needToc arguments are
        /// overwritten, so the TOC search always runs. Progress goes to updateStatus and ct is
        /// checked after each COM item in every loop.
        /// </summary>
        public static ITextPositionMap GetText(ManagedDocument doc, Range rng, Action<string, int, double> updateStatus,
            LanguageFilter language, bool needToc = false, bool needBold = false, CancellationToken ct = default(CancellationToken),
            bool includeShapes = false, bool includeHeaderFooter = false, bool breakAtFrom = false)
        {
            includeHeaderFooter = false;
            needToc = true; //memento hack
            var languageCounts = new Dictionary<WdLanguageID, int>();
            // Map keyed to the range's document bounds; text is assigned only after every
            // paragraph has been appended.
            var nativeMap = new TextPositionMap(rng.Start, rng.End);

            // Folder of the document, used to find linked Excel files by name; stays empty if
            // FullName cannot be read.
            string basePath = "";
            try
            {
                basePath = Path.GetDirectoryName(doc.FullName);
            }
            catch { }

            using (var styles = doc.Styles)
            {
                // Localized names of the nine built-in heading styles, compared against each
                // paragraph's style name.
                var headingStyleNames = GetHeadingStyleName(styles);
                var paraCount = 0;
                // Paragraph count is the denominator of the progress fraction reported from
                // AddParagraph.
                using (var paragraphs = rng.Paragraphs)
                {
                    paraCount = paragraphs.Count;
                }

                // Shared state for every AddParagraph call: the StringBuilder holds the text built
                // so far, Map receives formatting, and Index counts paragraphs that produced text.
                var context = new ParagraphContext()
                {
                    Index = 0,
                    UpdateStatus = updateStatus,
                    Language = language,
                    TocStart = 0,
                    TocEnd = 0,
                    Map = nativeMap,
                    RestrictingSelectionRange = RangeContext.FromRange(rng),
                    ParaCount = paraCount,
                    LanguageCounts = languageCounts,
                    UpdateIndex = true,
                    Tables = new List<Tuple<int, int>>(),
                    StringBuilder = new StringBuilderWrapper(),
                    HeadingStyleNames = headingStyleNames,
                };

                // Records the code range of the first TOC field only; the loop breaks there,
                // skipping the DoEvents and cancellation check for that field.
                if (needToc)
                {
                    using (var fields = rng.Fields)
                    {
                        foreach (ManagedField field in fields)
                        {
                            using (field)
                            {
                                if (field.Type == WdFieldType.wdFieldTOC)
                                {
                                    using (var rngn = field.Code)
                                    {
                                        context.TocStart = rngn.Start;
                                        context.TocEnd = rngn.End;
                                    }
                                    break;
                                }
                                TaskRunner.DoEvents();
                                ct.ThrowIfCancellationRequested();
                            }
                        }
                    }
                }

                // Document spans of every table in the range, collected before the paragraph walk
                // that reads the context.
                using (var tables = rng.Tables)
                {
                    foreach (ManagedTable table in tables)
                    {
                        using (table)
                        {
                            using (var tblrng = table.Range)
                            {
                                context.Tables.Add(new Tuple<int, int>(tblrng.Start, tblrng.End));
                            }
                        }
                        TaskRunner.DoEvents();
                        ct.ThrowIfCancellationRequested();
                    }
                }

                // Inline shape spans go into the same Tables list as real tables.
                using (var texts = rng.InlineShapes)
                {
                    foreach (ManagedInlineShape shape in texts)
                    {
                        using (shape)
                        {
                            using (var tblrng = shape.Range)
                            {
                                context.Tables.Add(new Tuple<int, int>(tblrng.Start, tblrng.End));
                            }
                        }
                        TaskRunner.DoEvents();
                        ct.ThrowIfCancellationRequested();
                    }
                }

                // Keeps shapes whose anchor lies wholly inside the restricting range and whose
                // text frame has text. Unsupported shape types throw NotImplementedException and
                // are skipped silently; other errors are logged and the loop continues.
                var shapeList = new List<TextShapeAnchor>();
                using (var shapes = doc.Shapes)
                {
                    foreach (ManagedShape shape in shapes)
                    {
                        using (shape)
                        {
                            using (var anchor = shape.Anchor)
                            {
                                var anchorStart = anchor.Start;
                                if (anchorStart >= context.RestrictingSelectionRange.Start)
                                {
                                    var anchorEnd = anchor.End;
                                    if (anchorEnd <= context.RestrictingSelectionRange.End)
                                    {
                                        try
                                        {
                                            using (var textFrame = shape.TextFrame)
                                            {
                                                if (textFrame != null && textFrame.HasText != 0)
                                                {
                                                    shapeList.Add(new TextShapeAnchor
                                                    {
                                                        Start = anchorStart,
                                                        End = anchorEnd,
                                                    });
                                                }
                                            }
                                        }
                                        catch (NotImplementedException)
                                        {
                                            //ignore errors to do with "Unsupported type of shape was used"
                                        }
                                        catch (Exception e)
                                        {
                                            GlobalExceptionHandler.LogError(e);
                                        }
                                    }
                                }
                            }
                        }
                        TaskRunner.DoEvents();
                        ct.ThrowIfCancellationRequested();
                    }
                }

                // int.MaxValue unless breakAtFrom is set, so the check in the paragraph loop never
                // stops early in that case.
                var outlookFromStart = GetStartOfFromForOutlook(breakAtFrom, doc, rng);

                using (var paragraphs = rng.Paragraphs)
                {
                    foreach (ManagedParagraph paragraph in paragraphs)
                    {
                        using (paragraph)
                        {
                            var paragraphRange = paragraph.Range;
                            // With breakAtFrom, the walk stops at the first paragraph starting at
                            // or after the quoted-message start, dropping that paragraph and all
                            // later ones.
                            if (breakAtFrom && paragraphRange.Start >= outlookFromStart)
                                break;
                            // Per-paragraph fields are reset before each AddParagraph call, which
                            // reads them to clip positions and classify the paragraph.
                            context.Range = paragraphRange;
                            context.ParaRange = RangeContext.FromRange(paragraphRange);
                            context.UpdateIndex = true;
                            AddParagraph(context, paragraphRange, paragraph, doc, basePath);
                        }
                        TaskRunner.DoEvents();
                        ct.ThrowIfCancellationRequested();
                    }
                }
                nativeMap.Text = context.StringBuilder.ToString();
                if (languageCounts.Any())
                {
                    // Predominant language is the one counted on most paragraphs; on a tie,
                    // whichever the dictionary enumerates first wins.
                    nativeMap.PredominantLanguage = LanguageUtils.GetApiLanguage(languageCounts.OrderByDescending(x => x.Value).First().Key);
                }
                if (!string.IsNullOrEmpty(nativeMap.Text))
                {
                    _log.Info("Text Length:" + nativeMap.Text.GetLengthInTextElements());
                    foreach (var lc in languageCounts.OrderByDescending(x => x.Value))
                    {
                        _log.Info(lc.Key.ToString() + ":" + lc.Value.ToString());
                    }
                }
            }

            // Second table pass, run after nativeMap.Text is set, converts table, cell and row
            // spans from document positions to string offsets.
            using (var tbls = rng.Tables)
            {
                foreach (ManagedTable table in tbls)
                {
                    using (table)
                    {
                        using (var tblrng = table.Range)
                        {
                            var tblr = tblrng;
                            var tblstart = tblr.Start;
                            var tblend = tblr.End;

                            AddFormatting(ApiTextFormatting.FormattingTypeEnum.Table,
                                nativeMap.MapDocPositionToStringPosition(tblstart, doc),
                                nativeMap.MapDocPositionToStringPosition(tblend, doc), nativeMap, 0, 0);
                            // Rows are inferred from cell order. Example: cells (1,1) 10..13,
                            // (1,2) 13..16, (2,1) 16..19, (2,2) 19..22. Meeting (2,1) emits row
                            // 10..16 and restarts at 16; the row after the loop covers 16..22.
                            int iRowIdx = 1;
                            int rowStart = tblstart;
                            int rowEnd = tblstart;
                            using (var cells = tblr.Cells)
                            {
                                foreach (ManagedCell cell in cells)
                                {
                                    using (cell)
                                    {
                                        var cl = cell;
                                        using (var rcl = cl.Range)
                                        {
                                            var rclStart = rcl.Start;
                                            var rclEnd = rcl.End;

                                            // Cell end is taken one position before the cell range
                                            // end, dropping the cell's last position; Word's
                                            // 1-based row and column are passed on.
                                            AddFormatting(ApiTextFormatting.FormattingTypeEnum.TableCell,
                                                nativeMap.MapDocPositionToStringPosition(rclStart, doc),
                                                nativeMap.MapDocPositionToStringPosition(rclEnd - 1, doc), nativeMap, cl.RowIndex, cl.ColumnIndex);
                                            if (cl.RowIndex > iRowIdx)
                                            {
                                                AddFormatting(ApiTextFormatting.FormattingTypeEnum.TableRow,
                                                    nativeMap.MapDocPositionToStringPosition(rowStart, doc),
                                                    nativeMap.MapDocPositionToStringPosition(rowEnd, doc), nativeMap, 0, 0);
                                                rowStart = rclStart;
                                                iRowIdx = cl.RowIndex;
                                            }
                                            rowEnd = rclEnd;
                                        }
                                    }
                                }
                                // Emits the last row, which the loop never closes because no
                                // higher row index follows it.
                                AddFormatting(ApiTextFormatting.FormattingTypeEnum.TableRow,
                                    nativeMap.MapDocPositionToStringPosition(rowStart, doc),
                                    nativeMap.MapDocPositionToStringPosition(rowEnd, doc), nativeMap, 0, 0);

                            }
                        }
                    }
                    TaskRunner.DoEvents();
                    ct.ThrowIfCancellationRequested();
                }
            }

            // Deleted revisions are applied last, on top of the completed map.
            return TurnIntoRevisionsBased(nativeMap, rng, doc, ct);
        }

        /// <summary>
        /// Wraps the map with deletion spans. Spans are added only when the document shows
        /// insertions and deletions inline; otherwise none are added. Revisions whose COM object is
        /// no longer valid are skipped. Positions come from the map's document-to-string mapping,
        /// unlike the legacy path, which measures text lengths.
        /// </summary>
        private static ITextPositionMap TurnIntoRevisionsBased(TextPositionMap map, Range range, ManagedDocument doc, CancellationToken ct)
        {
            var textOffsetMap = new LegacyTextOffsetMap(map.Text);

            if (doc.ShowInsertionsAndDeletionsInline)
            {
                // Find all revisions in rng and update text accordingly

                using (var revisionCollection = range.Revisions)
                    foreach (ManagedRevision revision in revisionCollection)
                    {
                        using (revision)
                        {
                            if (ManagedApplication.Current.IsManagedObjectValid(revision))
                            {
                                if (revision.Type == WdRevisionType.wdRevisionDelete)
                                {
                                    using (var ddRange = revision.Range)
                                    {
                                        int delStart = ddRange.Start;
                                        int delEnd = ddRange.End;

                                        int delStartOffsetInText = map.MapDocPositionToStringPosition(delStart, doc);
                                        int delEndOffsetInText = map.MapDocPositionToStringPosition(delEnd, doc);

                                        textOffsetMap.AddDeletion(delStartOffsetInText, delEndOffsetInText);
                                    }
                                }
                            }
                        }
                        TaskRunner.DoEvents();
                        ct.ThrowIfCancellationRequested();
                    }
            }

            return new RevisionBasedTextPositionMap(textOffsetMap, map);
        }

        /// <summary>
        /// Converts 1-based row and column to 0-based, so the 0 passed for tables and rows is
        /// stored as -1. Extra data, including text, is attached only when a width or height is
        /// non-zero.
        /// </summary>
        private static void AddFormatting(ApiTextFormatting.FormattingTypeEnum formattingType, int rangeStart, int rangeEnd, ITextPositionMap map, int rowIndex, int colIndex, double width = 0.0, double height = 0.0, string text = null)
        {
            TextFormattingExtraData extraData = null;
            if (width != 0.0 || height != 0.0)
            {
                extraData = new TextFormattingExtraData
                {
                    Height = height,
                    Width = width,
                    Text = text,
                };
            }

            map.AddFormatting(new ApiTextFormatting
            {
                FormattingType = formattingType,
                Start = rangeStart,
                End = rangeEnd,
                RowIndex = rowIndex - 1,
                ColIndex = colIndex - 1
            }, extraData);
        }

        /// <summary>
        /// Lightweight variant: plain range text over a duplicate of the range, with no paragraphs,
        /// formatting, language or revision handling; the remaining parameters are not read.
        /// </summary>
        public static ITextPositionMap GetTextSimple(ManagedDocument doc, Range rng, Action<string, int, double> updateStatus,
            LanguageFilter language, bool needToc = false, bool needBold = false, CancellationToken ct = default(CancellationToken),
            bool includeShapes = false, bool includeHeaderFooter = false)
        {
            var map = new SimpleTextPositionMap(rng.Duplicate("spm"));
            map.Text = rng.Text;

            return map;
        }

        /// <summary>
        /// Adds one paragraph. It filters by language (detecting it if undefined), classifies it as
        /// normal, TOC, table or heading, and stores its start against the current text length. It
        /// records heading and list spans, then appends its text or the linked Excel cells.
        /// </summary>
        private static void AddParagraph(ParagraphContext ctx, Range paragraphRange, ManagedParagraph paragraph, ManagedDocument doc, string basePath)
        {
            if (ctx.Language != LanguageFilter.All)
            {
                var language = paragraphRange.LanguageID;
                // With an undefined language, Word is asked to detect one; a COM failure or a
                // still-undefined result skips the paragraph entirely, with no text or formatting.
                if (language == (WdLanguageID)WdConstants.wdUndefined) // undefined
                {
                    try
                    {
                        paragraphRange.DetectLanguage();
                    }
                    catch (COMException)
                    {
                        // "GetDetectedLanguage"
                        // The text does not have spelling enabled. This error occurs if, for example, the range is not in a 
                        //  window and therefore cannot be spell-checked, or if the paragraph contains an object such as a field. 
                        // chances are, this paragraph is just skipped.
                        return;
                    }
                    language = paragraphRange.LanguageID;
                    if (language == (WdLanguageID)WdConstants.wdUndefined) // undefined
                    {
                        return;
                    }
                }
                if (!MatchesFilter(ctx.Language, language))
                {
                    return;
                }
            }

            // Table wins over TOC when both apply, and a heading style overrides either below.
            var paratype = ParagraphType.Normal;
            if (ctx.IsToc)
                paratype = ParagraphType.TOC;
            if (ctx.IsTable)
                paratype = ParagraphType.Table;

            using (var paraStyle = paragraph.Style)
            {
                // When the context is restricting, start is replaced by the restricting range
                // start and end is capped at its end.
                var start = ctx.ParaRange.Start;
                if (ctx.IsRestricting)
                {
                    start = ctx.RestrictingSelectionRange.Start;
                }
                var end = ctx.ParaRange.End ;
                if (ctx.IsRestricting)
                    end = Math.Min(end, ctx.RestrictingSelectionRange.End);

                var paraStyleNameLocal = paraStyle?.NameLocal ?? "";
                if (IsHeading(ctx.HeadingStyleNames, paraStyleNameLocal))
                {
                    paratype = ParagraphType.Heading;
                    // Heading span ends one before the mapped end position, and is recorded before
                    // this paragraph's text is appended.
                    ctx.Map.AddFormatting(new ApiTextFormatting
                    {
                        Start = ctx.Map.MapDocPositionToStringPosition(start, doc),
                        End = ctx.Map.MapDocPositionToStringPosition(end, doc) - 1,
                        FormattingType = ApiTextFormatting.FormattingTypeEnum.Heading,
                        HeadingStyle = paraStyleNameLocal
                    }, null);
                }

                using (var listFormat = paragraphRange.ListFormat)
                {
                    // Paragraph start is tied to the current text length in text elements, so it
                    // must run before the text is appended.
                    ctx.Map.StoreParagraphStart(ctx.StringBuilder.LengthInTextElements,
                        start, listFormat.ListString, listFormat.ListLevelNumber,
                        paratype, ctx.Range);
                    if (listFormat.ListType != WdListType.wdListNoNumbering)
                    {
                        ctx.Map.AddFormatting(new ApiTextFormatting
                        {
                            Start = ctx.Map.MapDocPositionToStringPosition(start, doc),
                            End = ctx.Map.MapDocPositionToStringPosition(end, doc) - 1,
                            FormattingType = ApiTextFormatting.FormattingTypeEnum.ListItem
                        }, null);
                    }
                }

                var paraText = ctx.GetTextFromParagraph(paraStyleNameLocal, paragraphRange);
                if (!String.IsNullOrEmpty(paraText))
                {
                    // A paragraph consisting only of an object character inside a table is read as
                    // linked Excel data instead of its own text.
                    if (IsEmbeddedTable(paraText, paratype))
                    {
                        using (var shapes = ctx.Range.InlineShapes)
                        {
                            foreach (ManagedInlineShape shape in shapes)
                            {
                                using (shape)
                                {
                                    var shapeR = shape;
                                    using (var olef = shapeR.OLEFormat)
                                    {
                                        var type = olef?.ClassType;
                                        if (type != null && type.StartsWith("Excel"))
                                        {
                                            using (var lff = shapeR.LinkFormat)
                                            {
                                                // Shapes with no link format are skipped, since the
                                                // workbook must be opened from its source path.
                                                if (lff == null)
                                                    continue;
                                            }
                                            using (var rng = shapeR.Range)
                                            {
                                                try
                                                {
                                                    // Any parse or load failure in this block, including
                                                    // a malformed source name, is caught below and skips
                                                    // the shape.
                                                    var shapeinfo = GetEmbededInfo(shapeR.LinkFormat.SourceFullName);

                                                    var xlfilename = shapeinfo.OriginalFileName;
                                                    // Falls back to a file of the same name in the
                                                    // document's folder, which covers documents moved
                                                    // together with their linked workbook.
                                                    if (!File.Exists(xlfilename))
                                                    {
                                                        xlfilename = Path.Combine(basePath, Path.GetFileName(shapeinfo.FileName));
                                                    }

                                                    if (!File.Exists(xlfilename))
                                                    {
                                                        continue;
                                                    }
                                                    using (var p = new ExcelPackage(new FileInfo(xlfilename)))
                                                    {
                                                        // Offsets are in text elements of the built string.
                                                        // Each cell gets a trailing newline if missing, and
                                                        // its span includes that newline. Example: for a
                                                        // range from row 2 column 2, cell (3,3) is passed as
                                                        // row 2, column 2 and stored as 1,1.
                                                        var firstRow = ctx.StringBuilder.LengthInTextElements;
                                                        ExcelWorksheet ew = p.Workbook.Worksheets[shapeinfo.Worksheet];
                                                        for (int r = shapeinfo.From.Row; r <= shapeinfo.To.Row; r++)
                                                        {
                                                            var rshtls = ew.Row(r);
                                                            var rowheight = rshtls.Height;
                                                            var firstPixel = ctx.StringBuilder.LengthInTextElements;
                                                            for (var c = shapeinfo.From.Col; c <= shapeinfo.To.Col; c++)
                                                            {
                                                                var cwidth = ew.Column(c).Width;
                                                                var firstPixelPerCell = ctx.StringBuilder.LengthInTextElements;

                                                                //buggy excel lib text works for doc, xls, but not for docx, xlsx
                                                                var cell = ew.Cells[r, c].Text;
                                                                if (!cell.EndsWith("\n"))
                                                                {
                                                                    cell += "\n";
                                                                }
                                                                ctx.StringBuilder.Append(cell);
                                                                AddFormatting(ApiTextFormatting.FormattingTypeEnum.TableCell, firstPixelPerCell, 
                                                                    ctx.StringBuilder.LengthInTextElements - 1, ctx.Map, r - shapeinfo.From.Row + 1, c - shapeinfo.From.Col + 1, width: cwidth, height: rowheight, text: cell);
                                                            }
                                                            //row of the cells
                                                            AddFormatting(ApiTextFormatting.FormattingTypeEnum.TableRow, firstPixel, 
                                                                ctx.StringBuilder.LengthInTextElements - 1, ctx.Map, r - shapeinfo.From.Row + 1, 0, height: rowheight);
                                                        }
                                                        // Table span covers every appended cell, from the
                                                        // first row's start to the last element.
                                                        AddFormatting(ApiTextFormatting.FormattingTypeEnum.Table, firstRow, ctx.StringBuilder.LengthInTextElements - 1, ctx.Map, 0, 0);
                                                    }
                                                }
                                                catch //probably couldn't load the worksheet for some reason
                                                {
                                                    // Continues with the next shape, leaving cells
                                                    // appended so far in the text.
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // embedded tables are object\r
                        if (paraText.GetLengthInTextElements() > 2) // this MIGHT be TOC field \r, but the Toc type is different.
                        {
                            var lang = paragraphRange.LanguageID;
                            int current;
                            ctx.LanguageCounts.TryGetValue(lang, out current);
                            ctx.LanguageCounts[lang] = current + 1;
                        }
                        ctx.StringBuilder.Append(paraText);
                    }
                    // Index counts only paragraphs with text. Progress is reported every 50 of
                    // them; for example Index 50 of 200 paragraphs reports 0.25.
                    if (ctx.UpdateIndex)
                    {
                        ctx.Index += 1;
                        if (ctx.Index % 50 == 0 && ctx.UpdateStatus != null)
                        {
                            ctx.UpdateStatus("", 0, ((double)ctx.Index) / ctx.ParaCount);
                            TaskRunner.DoEvents();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for a single U+0001 character, optionally followed by a newline, in a
        /// paragraph classified as Table.
        /// </summary>
        private static bool IsEmbeddedTable(string paraText, ParagraphType paraType)
        {
            return (paraText == "\x0001\n" || paraText == "\x0001") && paraType == ParagraphType.Table;
        }

        /// <summary>
        /// Localized display name of a built-in style, so heading checks work in non-English Word.
        /// </summary>
        private static string GetStyleName(WdBuiltinStyle style, ManagedStyles styles)
        {
            using (var styleHeading1 = styles[style])
            {
                return styleHeading1.NameLocal;
            }
        }
        public static int GetPageNumber(Range range)
        {
            return range.ActiveEndPageNumber;
        }

        /// <summary>
        /// The set collapses any duplicate localized names.
        /// </summary>
        public static HashSet<string> GetHeadingStyleName(ManagedStyles styles)
        {
            return new HashSet<string>
            {
                GetStyleName(WdBuiltinStyle.wdStyleHeading1, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading2, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading3, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading4, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading5, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading6, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading7, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading8, styles),
                GetStyleName(WdBuiltinStyle.wdStyleHeading9, styles)
            };
        }

        /// <summary>
        /// Returns the document position where the quoted original message starts, or int.MaxValue
        /// when not breaking or nothing is found. A "_MailOriginal" bookmark is preferred.
        /// Otherwise the first "mailto:" in the range text is located, and scanning backwards gives
        /// the second carriage return before it.
        /// </summary>
        public static int GetStartOfFromForOutlook(bool breakAtFrom, ManagedDocument doc, Range rng)
        {
            int fromStart = int.MaxValue;

            // if we're breaking at message from then the range is incomplete because it has been broken off at the "From:"
            // line. We need to find the "From:" line to work out where to stop.
            if (breakAtFrom)
            {
                using (var bkmks = doc.Bookmarks)
                {
                    ManagedBookmark fromlink = null;

                    if (bkmks.Exists("_MailOriginal"))
                        fromlink = bkmks["_MailOriginal"];

                    if (fromlink == null)
                    {
                        var text = rng.Text;
                        var matchFrom = new Regex(@"\bmailto\:");
                        var m = matchFrom.Match(text);
                        if (m.Success)
                        {
                            int fromIndx = m.Index;
                            int linesFound = 0;
                            // Example: text "abc\rdef\rFrom: mailto:x" has matches at 14, so
                            // carriage returns are found at 7 then 3. The second one gives
                            // fromStart = 3 + rng.Start. The loop keeps scanning but only the
                            // second hit is recorded.
                            for (int i = fromIndx - 1; i >= 0; i--)
                            {
                                if (text[i] == '\r')
                                {
                                    linesFound += 1;
                                    if (linesFound == 2)
                                    {
                                        fromStart = i + rng.Start;
                                    }
                                }
                            }
                        }
                    }
                    else using (fromlink)
                    {
                        fromStart = fromlink.Start;
                    }
                }
            }
            return fromStart;
        }
        /// <summary>
        /// An empty style name is never a heading; a COMException during the lookup also yields
        /// false.
        /// </summary>
        private static bool IsHeading(HashSet<string> headingStyleNames, string paraStyleNameLocal)
        {
            try
            {
                if (String.IsNullOrEmpty(paraStyleNameLocal)) return false;
                if (headingStyleNames.Contains(paraStyleNameLocal)) return true;
            }
            catch (COMException) //the app doesn't know any styles
            {
            }
            return false;
        }
        /// <summary>
        /// Null doc gives an empty name and caption, so the key is " * "; a missing window leaves
        /// the caption empty.
        /// </summary>
        public static string GetDocumentKey(ManagedDocument doc)
        {
            var docFullName = doc?.FullName ?? "";
            string windowCaption = "";
            if (doc!=null)
            using (var win = doc.ActiveWindow)
            {
                if (win != null)
                    windowCaption = win.Caption ?? "";
            }
            return GetDocumentKey(docFullName, windowCaption);
        }

        /// <summary>
        /// Example: "report.docx" with caption "report.docx" gives "report.docx * report.docx".
        /// </summary>
        public static string GetDocumentKey(string docFullName, string windowCaption)
        {
            return docFullName + " * " + windowCaption;
        }

        /// <summary>
        /// SelectionFull when the current selection spans at least the configured minimum number of
        /// positions; otherwise, including when there is no selection, SelectionExact.
        /// </summary>
        public static SelectionMode GetSelectionMode(ManagedDocument document)
        {
            var mode = SelectionMode.SelectionExact;
            using (var app = document.Application)
            using (var sel = app.Selection)
            {
                if (sel != null)
                {
                    using (var rng = sel.Range)
                    {
                        if (rng != null && (rng?.End ?? 0) - (rng?.Start ?? 0) >= PritenoConfig.MinSelectionLengthToUse)
                            mode = SelectionMode.SelectionFull;
                    }
                }
            }
            return mode;
        }

        /// <summary>
        /// Replaces the range's text while SetTextInProgress is set; the flag is cleared in finally
        /// on every path, including the early return for unchanged text. COM range errors are
        /// swallowed, leaving the document as it was at the failure point.
        /// </summary>
        public static void SetText(ManagedRange range, string text, bool placeCursorAfterNewText)
        {
            PritenoConfig.SetTextInProgress = true;
            try
            {
                if (range.Text == text)
                    return;

                bool trackChanges;
                using (var doc = range.Document)
                {
                    // when doing revisions based updates, prevent internal word level changes (as opposed to user edits) from being tracked as revisions
                    trackChanges = doc.TrackRevisions;
                }

                // The current TrackRevisions setting decides between typing over a selection and a
                // plain assignment.
                if (trackChanges)
                {
                    // Setting the text normally results in deleting and then inserting and this results in two revisions: we want one so we skip deleting
                    // Even with track changes enabled, if text change is a deletion leave it as is.
                    if (String.IsNullOrEmpty(text) || !placeCursorAfterNewText)
                    {
                        // ReSharper disable once PossibleInvalidComObjectException
                        var end = range.End;

                        //ReSharper disable once PossibleInvalidComObjectException
                        range.Text = text;

                        // Restore range to what it was originally
                        //ReSharper disable once PossibleInvalidComObjectException
                        range.SetRange(end, end);
                    }
                    else
                    {
                        // To have word keep formatting of the replaced text:
                        // First place the text to the right of it, so the font and formatting are those of the replaced text and not the word beneath.
                        // Then, delete that word and we're done.
                        using (var app = range.Application)
                        {
                            using (var options = app.Options)
                            {
                                // ReplaceSelection is forced on so typed text replaces the
                                // selected range, and the memento restores the user's option when
                                // disposed.
                                using (PropertyMemento.Create(options, x => x.ReplaceSelection, (x, v) => x.ReplaceSelection = v, true))
                                {
                                    int selEnd;

                                    //ReSharper disable once PossibleInvalidComObjectException
                                    var markerEnd = range.End;

                                    // first click at the end of the word we will replace
                                    //ReSharper disable once PossibleInvalidComObjectException
                                    try { range.Select();}
                                    catch (COMException COME) { /* The requested value(s) exceed the dimensions of the document or the specification coordinates are out of range. Unable to Set Select property of the Selection class. */ return; }
                                    // New text is typed over the selected range; the range is then
                                    // set from the old end position to the selection end.
                                    using (var sel = app.Selection)
                                    {
                                        // then insert A, i.e. with same formatting. No need to undo this because it's enclosed in the swap indicator
                                        sel.TypeText(text);
                                        selEnd = sel.End;
                                    }
                                    //ReSharper disable once PossibleInvalidComObjectException
                                    range.SetRange(markerEnd, selEnd);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //ReSharper disable once PossibleInvalidComObjectException
                    range.Text = text;

                    // After a plain replacement, the caret is collapsed at the end of the new
                    // text.
                    if (!String.IsNullOrEmpty(text)) // empty insertions seem to fail when changing the selection after
                    {
                        using (var app = range.Application)
                        using (var sel = app.Selection)
                        {
                            sel.Start = range.End;
                            sel.Collapse(WdCollapseDirection.wdCollapseStart);
                        }
                    }
                }
            }
            catch (COMException COME) { /* The requested value(s) exceed the dimensions of the document or the specification coordinates are out of range. */ }
            finally
            {
                PritenoConfig.SetTextInProgress = false;
            }
        }

        /// <summary>
        /// Parses a link source of the form path\file!sheet!from:to. Everything before the last
        /// backslash is dropped, then it splits on '!' and the third part on ':'. Example:
        /// "C:\dir\book.xlsx!Sheet1!X:Y" gives file "book.xlsx", sheet "Sheet1", From "X", To "Y".
        /// Fewer parts throw an index error.
        /// </summary>
        private static EmbedInfo GetEmbededInfo(string fullEmbedInfo)
        {
            var embinfo = fullEmbedInfo.Substring(fullEmbedInfo.LastIndexOf("\\") + 1).Split('!');
            var fromto = embinfo[2].Split(':');
            return new EmbedInfo
            {
                FileName = embinfo[0],
                Worksheet = embinfo[1],
                From = new CellCoordinates(fromto[0]),
                To = new CellCoordinates(fromto[1]),
            };
        }

        #region Range Movements

        /// <summary>
        /// Moves the start by count characters, repeating until the covered text has count text
        /// elements.
        /// </summary>
        public static void MoveStartByNonEmptyCharacter(this Range range, int count, ManagedDocument doc = null)
        {
            MoveByNonEmptyCharacter(range, count, doc,
                r => r.Start,
                (r, c) => r.MoveStart(WdUnits.wdCharacter, c));
        }

        /// <summary>
        /// Moves the end by count characters, with the same repeat rule as the start.
        /// </summary>
        public static void MoveEndByNonEmptyCharacter(this Range range, int count, ManagedDocument doc = null)
        {
            MoveByNonEmptyCharacter(range, count, doc,
                r => r.End,
                (r, c) => r.MoveEnd(WdUnits.wdCharacter, c));
        }

        /// <summary>
        /// Moves one endpoint by count, measures the text between the old and new positions, and
        /// recurses for any shortfall. Example: count 5 covers text of 3 elements, so it moves 2
        /// more. Empty covered text stops the recursion. For negative counts, remaining is never
        /// positive, so no second move happens.
        /// </summary>
        private static void MoveByNonEmptyCharacter(ManagedRange range, int count, ManagedDocument doc,
            Func<ManagedRange,int> getPosition, Action<ManagedRange,int> movePosition)
        {
            if (count == 0)
                return;

            var origPos = getPosition(range);
            movePosition(range, count);

            // If not passed in, we have to take care of releasing doc
            var managedDoc = false;
            // A document fetched here is disposed in finally; recursive calls receive it, so only
            // the outermost call disposes it.
            if (doc == null)
            {
                doc = range.Document;
                managedDoc = true;
            }

            try
            {
                var newPos = getPosition(range);

                using (var rng3 = doc.Range(Math.Min(origPos, newPos), Math.Max(origPos, newPos)))
                {
                    var text = rng3.Text;
                    if (!String.IsNullOrEmpty(text))
                    {
                        var length = text.GetLengthInTextElements();
                        var remaining = count - length;
                        if (remaining > 0)
                        {
                            MoveByNonEmptyCharacter(range, remaining, doc, getPosition, movePosition);
                        }
                    }
                }
            }
            finally
            {
                if (managedDoc)
                {
                    doc.Dispose();
                }
            }
        }

        /// <summary>
        /// Get Range.Start and Range.End relative to reference range
        /// </summary>
        /// <param name="range">Range for which to get relative endpoints</param>
        /// <param name="referenceRange"></param>
        /// <returns></returns>
        public static (int start, int end) GetEndpointsRelativeTo(this Range range, Range referenceRange)
        {
            // Example: reference starting at 100 and range 120..130 gives (20, 30); endpoints
            // before the reference come out negative.
            var referenceStart = referenceRange.Start;
            var start = range.Start - referenceStart;
            var end = range.End - referenceStart;
            return (start, end);
        }

        #endregion
    }

}
