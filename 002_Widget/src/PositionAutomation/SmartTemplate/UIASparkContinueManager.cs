using System;
using System.Linq;
using System.Windows;
using MelmeFen;
using UIAText;
using PRITENOTextObjectModel;
using AutomationCommon;
using BrideDor.Spark;

namespace ZallaFen.SmartTemplate
{
    public class UIASparkContinueManager : AutomationSparkContinueManager
    {
        public UIASparkContinueManager(IAnalysisContext analysisContext, Window highlightWindow, Func<UIARange> getSelection) : base(analysisContext, highlightWindow)
        {
            _getSelection = getSelection ?? throw new ArgumentNullException(nameof(getSelection));
        }

        protected override IRange GetSelection()
        {
            return _getSelection();
        }

        protected override string GetUserTextCore()
        {
            using (var sel = _getSelection())
            {
                sel.MoveStart(-4000);               
                using (var selToParaRange = sel.Clone())
                {
                    selToParaRange.ExpandToToParagraph();

                    sel.MoveEndpointByRange(
                        RangeEndpoint.Start,
                        selToParaRange,
                        RangeEndpoint.Start);

                    return sel.Text;
                }
            }
        }

        protected override bool ShouldShowButtonCore(IRange selection)
        {
            var sel = new SelectionInfo((UIARange)selection);

            if (sel.Selection.IsEmpty)
            {
                using (var para = sel.Selection.GetParagraphRange())
                {
                    return (para != null && IsCaretAtEndOfPara(sel, para) && ShouldShowButtonForText(para.Text));
                }
            }

            return false;
        }

        private bool IsCaretAtEndOfPara(SelectionInfo sel, UIARange para)
        {
            var paraStart = para.Start;
            var paraEnd = para.End;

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
                    // #3 IndesignCC has issues with command select line
                    // So make sure text is different than para text by removing cr.
                    // if that check fails we assume this check us trying to select a word and should not bring up spark button
                    if (para.Application.EditorType == EditorType.Indesign)
                    {
                        // Check if text has change from full paragraph selction
                        if (para.Text?.EndsWith("\n") ?? false)
                        {
                            return false;
                        }
                    }

                    return true;

                }

                else if (paraEnd - selStart <= 2)
                {
                    // #4
                    // Check if the text after anchor or focus up to the end is empty space. If so we most likely are at end of para.
                    using (var range = sel.Selection.Clone())
                    {
                        range.MoveEndpointByRange(RangeEndpoint.End, para, RangeEndpoint.End);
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
            public SelectionInfo(UIARange selection)
            {
                Selection = selection ?? throw new ArgumentNullException(nameof(selection));
            }

            public UIARange Selection { get; }
            public int Start => _start ?? (_start = Selection.Start) ?? default;
            public int End => _end ?? (_end = Selection.End) ?? default;

            private int? _start;
            private int? _end;
        }

        private readonly Func<UIARange> _getSelection;
    }
}
