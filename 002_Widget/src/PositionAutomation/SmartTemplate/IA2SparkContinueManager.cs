/*
 * Works on IA2 ranges supplied by a delegate to collect the text before the caret for
 * continuation. It shows the button only when an empty selection sits at the end of a non-empty
 * paragraph. Text collection takes one of three paths by editor type. LibreOffice walks back
 * through previous paragraphs up to 4000 characters. WordPad goes straight to the paragraph
 * fallback. Other editors try UI Automation's TextPattern2 first and fall back to the paragraph
 * text if that yields nothing or throws.
 */
using System;
using System.Windows;
using IA2Text;
using MelmeFen;
using PRITENOTextObjectModel;
using CalnoVex;
using UIAText;
using AutomationCommon;
using UIAutomationClient;
using System.Text;
using BrideDor.Spark;

namespace ZallaFen.SmartTemplate
{
    public class IA2SparkContinueManager : AutomationSparkContinueManager
    {
        public IA2SparkContinueManager(IAnalysisContext analysisContext, Window highlightWindow, Func<IA2Range> getSelection) : base(analysisContext, highlightWindow)
        {
            // A null delegate is rejected at construction, so later calls need no null check.
            _getSelection = getSelection ?? throw new ArgumentNullException(nameof(getSelection));
        }

        protected override IRange GetSelection()
        {
            // Returns whatever the delegate yields; the base ShouldShowButton disposes it after
            // the check.
            return _getSelection();
        }

        protected override string GetUserTextCore()
        {
            using (var sel = _getSelection())
            {
                var editorInfo = sel.Application.EditorInfo;
                if (editorInfo.Type == EditorType.LibreOffice)
                {
                    return GetUserTextCore_LibreOffice(sel);
                }

                if (editorInfo.Type != EditorType.WordPad)
                {
                    // The automation object is disposed in the finally whether the UI Automation
                    // read returns, finds nothing or throws.
                    var uia = UIAHelper.CreateAutomation();
                    
                    try
                    {
                        var element = ConvertToUIAElement((UIAutomationClient.IAccessible)sel.Document.GetIAccessible(), uia);
                        var textPattern2 = element.GetCurrentPatternOrDefault<IUIAutomationTextPattern2>(UIA_PatternIds.UIA_TextPattern2Id);
                        if (textPattern2 != null)
                        {
                            // Starts from the caret range and moves its start back by up to 4000
                            // characters to bound how much text is read.
                            var textRange = textPattern2.GetCaretRange(out var _);
                            if (textRange != null)
                            {
                                textRange.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, TextUnit.TextUnit_Character, -4000);

                                var documentRange = textPattern2.DocumentRange;
                                // If the moved start lies before the document start, it is clamped
                                // there; otherwise the range is expanded with
                                // ExpandToEnclosingUnit at paragraph granularity.
                                if (textRange.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, documentRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) < 0)
                                {
                                    textRange.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, documentRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                                }
                                else
                                {
                                    textRange.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
                                }

                                // Passing -1 asks UI Automation for the whole range text with no
                                // length limit.
                                return textRange.GetText(-1);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and execution continues to the paragraph fallback
                        // below instead of failing.
                        GlobalExceptionHandler.LogError(ex);
                    }
                    finally
                    {
                        uia.Dispose();
                    }
                }

                // The fallback clones the selection and moves its start to the paragraph start, so
                // the result runs from the paragraph start to the selection end.
                using (var para = sel.GetParagraph())
                {
                    using (var paraRange = para.Range)
                    {
                        using (var range = sel.Clone())
                        {
                            range.MoveEndpointByRange(RangeEndpoint.Start, paraRange, RangeEndpoint.Start);
                            return range.Text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Begins with the text from the current paragraph's start to the selection end. It then
        /// prepends whole previous paragraphs, each followed by a newline, while the total stays at
        /// most 4000 characters. For example, with 3900 characters gathered, a 99-character
        /// paragraph fits (99 + 1 + 3900 = 4000), but a 100-character one ends the walk. The walk
        /// also ends at the first paragraph, and it adds nothing if the starting text is already
        /// over 4000.
        /// </summary>
        private string GetUserTextCore_LibreOffice(IA2Range sel)
        {
            using (var startPara = sel.GetParagraph())
            {
                using (var startParaRange = startPara.Range)
                {
                    using (var selToCaretRange = sel.Clone())
                    {
                        selToCaretRange.MoveEndpointByRange(
                            RangeEndpoint.Start,
                            startParaRange,
                            RangeEndpoint.Start);

                        const int MaxCharacters = 4000;
                        const char ParagraphSeparator = '\n';

                        var sb = new StringBuilder(selToCaretRange.Text);

                        var currentPara = startPara;
                        try
                        {
                            while (sb.Length < MaxCharacters)
                            {
                                var prevPara = currentPara.GetPrevious();
                                if (prevPara == null)
                                {
                                    break;
                                }

                                try
                                {
                                    var text = prevPara.Text;
                                    if (text.Length + 1 + sb.Length <= MaxCharacters)
                                    {
                                        sb.Insert(0, ParagraphSeparator);
                                        sb.Insert(0, text);
                                        currentPara = prevPara;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                finally
                                {
                                    // A previous paragraph that was not kept is disposed here; the
                                    // paragraph left in currentPara is disposed by the outer
                                    // finally.
                                    if (prevPara != currentPara) prevPara.Dispose();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // On an error the walk stops, and the text gathered so far is still
                            // returned.
                            GlobalExceptionHandler.LogError(ex);
                        }
                        finally
                        {
                            currentPara.Dispose();
                        }

                        return sb.ToString();
                    }
                }
            }
        }  

        private IUIAutomationElement ConvertToUIAElement(UIAutomationClient.IAccessible acc, IUIAutomation uia)
        {
            // Child id 0 asks for the element of the accessible object itself rather than one of
            // its children.
            return uia.ElementFromIAccessible(acc, 0);
        }

        /// <summary>
        /// Shows the button only for a caret (empty selection) at the end of a paragraph that has
        /// at least one character and whose text passes ShouldShowButtonForText; every other case
        /// returns false.
        /// </summary>
        protected override bool ShouldShowButtonCore(IRange selection)
        {
            var sel = new SelectionInfo((IA2Range)selection);

            if (sel.Selection.IsEmpty)
            {
                using (var para = sel.Selection.GetParagraph())
                {
                    if (para != null)
                    {
                        using (var paraRange = para.Range)
                        {
                            if (paraRange != null && IsCaretAtEndOfPara(sel, paraRange))
                            {
                                return (para.Accessible.NCharacters > 0 && ShouldShowButtonForText(para.Text));
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Take a paragraph at offsets 10 to 30, which passes the size check. A selection ending at
        /// 30 returns true. A caret at 28 (30 - 28 = 2) returns true only if the text from it to
        /// the paragraph end is empty after trimming CR and LF. A caret at 27 returns false.
        /// </summary>
        private bool IsCaretAtEndOfPara(SelectionInfo sel, IA2Range paraRange)
        {
            var paraStart = paraRange.StartOffset;
            var paraEnd = paraRange.EndOffset;

            // Sometimes the caret moves to the end of the line but not the end of the paragraph.
            // To handle that set:
            // 1) the minimum paragraph size to 2 to handle the case where the paragraph is just a linefeed
            // 2) Normal case: caret in paragraph is at anchor or cursor and focus are the same. 
            // 3) Difficult case: anchor or cursor are equal to offset-1 at end of para but also match below which will return false sometimes 
            // 4) HPS / Notepad: They seem to wait an extra cursor move to select the carriage return or EOF
            //                   so we only have an offset diff of 1. Also see similar  check above.

            // #1
            if (paraEnd - paraStart > 1)
            {
                var selStart = sel.Start;

                // #2
                if (sel.End == paraEnd)
                {
                    return true;

                }

                else if (paraEnd - selStart <= 2)
                {
                    // #4
                    // Check if the text after anchor or focus up to the end is empty space. If so we most likely are at end of para.
                    using (var range = sel.Selection.Clone())
                    {
                        range.MoveEndpointByRange(RangeEndpoint.End, paraRange, RangeEndpoint.End);
                        if (string.IsNullOrEmpty(range.Text?.Trim(new char[] { '\r', '\n' })))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private class SelectionInfo
        {
            public SelectionInfo(IA2Range selection)
            {
                Selection = selection ?? throw new ArgumentNullException(nameof(selection));
            }

            public IA2Range Selection { get; }
            /// <summary>
            /// Offsets are read from the range on first use and cached, so later reads return that
            /// first value even if the range has moved.
            /// </summary>
            public int Start => _start ?? (_start = Selection.StartOffset) ?? default;
            public int End => _end ?? (_end = Selection.EndOffset) ?? default;

            private int? _start;
            private int? _end;
        }

        private readonly Func<IA2Range> _getSelection;
}
}
