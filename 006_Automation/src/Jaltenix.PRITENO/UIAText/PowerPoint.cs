using System;
using System.Collections.Generic;
using System.Linq;
using UIAutomationClient;

namespace UIAText
{
    internal class PowerPointApplication : UIAApplication
    {
        public PowerPointApplication(UIATextEditorInfo editor, IFocusTracker focusTracker) :
            base(editor)
        {
            EditorName = editor.ElementInfo.Name;
            FocusTracker = focusTracker;
        }

        public string EditorName { get; }
        public IFocusTracker FocusTracker { get; }
        public override bool SupportsMultiParaSelection => false;

        protected override UIADocument CreateDocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor)
            => new PowerPointDocument(textPattern, editor, this);

        protected override UIAWindow CreateWindow(IUIAutomationElement editor)
            => new PowerPointWindow(editor, this);
    }

    internal class PowerPointDocument : UIADocument
    {
        private UIARange _lastSelection;

        internal PowerPointDocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor, UIAApplication application) 
            : base(textPattern, editor, application)
        {
        }

        internal new PowerPointVirtualDocument VirtualDocument => (PowerPointVirtualDocument)base.VirtualDocument;

        protected override IEnumerable<UIARange> GetParagraphs()
        {
            var docStart = Content.InnerObject;
            docStart.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);

            var paras = VirtualDocument.Paragraphs.ToArray();
            foreach (var info in paras)
            {
                // Check again because the underlying list could change during enumeration if the range is disconnected
                if (!string.IsNullOrWhiteSpace(info.Text) && VirtualDocument.Paragraphs.Contains(info))
                {
                    var inner = docStart.Clone();
                    // Move start from document start (where the UIARange was just collapsed)
                    inner.MoveStart(info.Start, TextUnit.TextUnit_Character);
                    inner.MoveEnd(info.End - info.Start, TextUnit.TextUnit_Character);
                    new PowerPointParagraphRange(inner, info, this); // dummy paraRange or else a stack overflow occurs in EndpointComparer!
                    yield return new PowerPointParagraphRange(inner, info, this);
                }
            }
        }

        protected override void RefreshTrackedRangesCore()
        {
            if (TrackedRanges.Count > 0)
            {
                var dispose = new List<TrackedRange>();
                bool started = false;
                foreach (var trackedRange in TrackedRanges)
                {
                    try
                    {
                        switch (trackedRange)
                        {
                            case PowerPointHighlightRange highlight:
                                highlight.FixEnd();
                                break;
                            case PowerPointParagraphRange para:
                                para.FixEnd();
                                break;
                            default:
                                continue;
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException ex) when (Windows.Win32.ComHelper.IsElementNotAvailableException(ex))
                    {
                        dispose.Add(trackedRange);
                    }
                    catch (Exception ex)
                    {
                        if (!started)
                        {
                            CalnoVex.GlobalExceptionHandler.LogError(ex);
                            started = true;
                        }
                        continue;
                    }
                }
                dispose.ForEach(x => x.Dispose());

                // The ranges may be outdated after tracking, so fire an event to alert the document to refresh
                RaiseTextChanged(TextChangedEventArgs.Default);
            }
        }

        protected override void OnTextSelectionChanged()
        {
            var newSelection = Selection;
            if (_lastSelection != null && newSelection != null)
            {
                try
                {
                    if (newSelection.Compare(_lastSelection))
                    {
                        newSelection.Dispose();
                        return;
                    }
                }
                catch { }
            }

            _lastSelection?.Dispose();
            _lastSelection = newSelection;
            base.OnTextSelectionChanged();
        }

        protected override void DisposeCore()
        {
            _lastSelection?.Dispose();
            base.DisposeCore();
        }

        private protected override DocumentRange CreateDocumentRange() => new PowerPointDocumentRange(this);

        internal override ParagraphRange CreateParagraphRange(IUIAutomationTextRange para, string origin = "")
        {
            var docRange = TextPattern.DocumentRange;
            var info = new PowerPointParagraphInfo(para.GetStartRelativeTo(docRange, true), para.GetEndRelativeTo(docRange, true), PowerPointHelper.GetText(para));
            return new PowerPointParagraphRange(para, info, this, origin);
        }

        private protected override VirtualDocument CreateVirtualDocument(DocumentRange documentRange) => new PowerPointVirtualDocument(documentRange);
    }

    internal class PowerPointDocumentRange : DocumentRange
    {
        internal PowerPointDocumentRange(PowerPointDocument doc) : base(doc)
        { }

        protected override string GetText()
        {
            // Create a range for the doc
            var doc = GetRange();
            var docTextRaw = doc.GetText(-1);

            if (ContainsGeneratedText(doc, docTextRaw))
            {
                var paras = PowerPointHelper.DocumentToParagraphs(docTextRaw);
                var result = GetParagraphs(doc, paras);
                return PowerPointHelper.ParagraphsToDocument(result ??
                    GetParagraphsSlow(GetRange(), paras.Length));
            }

            return docTextRaw;
        }

        // Gets paragraphs using a faster method that walks the document range forward. May return null if endpoint modification is required,
        // e.g. generated list numbers aren't included in a para text read when the range expands to paragraph unit
        private string[] GetParagraphs(IUIAutomationTextRange documentRange, string[] parasRaw)
        {
            var para = documentRange;
            para.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            var paras = new string[parasRaw.Length];
            for (int paraIndex = 0; paraIndex < parasRaw.Length; paraIndex++)
            {
                paras[paraIndex] = PowerPointHelper.GetText(para, parasRaw[paraIndex]);

                if (paraIndex != parasRaw.Length - 1)
                {
                    // move past end of the paragraph
                    if (para.Move(TextUnit.TextUnit_Paragraph, 1) != 1)
                        return null;
                }
                // Terminate the last paragraph (if required)
                else if (para.Move(TextUnit.TextUnit_Paragraph, 1) != 0)
                    return null;
            }
            return paras;
        }

        private IEnumerable<string> GetParagraphsSlow(IUIAutomationTextRange documentRange, int maxParaCount)
        {
            var para = documentRange;
            para.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            int paraIndex = 0;
            do
            {
                yield return PowerPointHelper.GetText(para, para.GetText(-1));
            } while (++paraIndex < maxParaCount && para.Move(TextUnit.TextUnit_Paragraph, 1) > 0);
        }

        private static bool ContainsGeneratedText(IUIAutomationTextRange docRange, string docTextRaw)
        {
            if (string.IsNullOrWhiteSpace(docTextRaw))
                return false;

            // A "•" is a sure bet for Body text (we don't have to hard code for specific fonts), but
            // not sufficient in a general sense (does not cover the other common scenario, i.e.:
            // the frame has a ListParagraph style directly)
            if (docTextRaw.Contains("•"))
                return true;

            return docTextRaw.Length > docRange.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, docRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
        }
    }

    internal static class PowerPointHelper
    {
        private const char CR = '\r';

        public static string[] DocumentToParagraphs(string doc)
        {
            var doclets = doc.TrimEnd(CR).Split(CR);

            // Handle multi-para docs (bullets) as well as text boxes (no cr)
            for (int i = 0; i < doclets.Length - 1; i++)
                doclets[i] += CR;

            return doclets;
        }

        public static string ParagraphsToDocument(IEnumerable<string> paras)
        {
            var doc = string.Concat(paras);
            if (doc[doc.Length - 1] != CR) // no terminal for text boxes
                doc += CR;
            return doc;
        }

        public static string GetText(IUIAutomationTextRange range) => GetText(range, range.GetText(-1));

        // Accommodates trimming characters (e.g. leading bullet "*\t" characters) that occur before the para range start. 
        // In this case, the returned text from para.GetText(-1) is longer than the actual range. We detect this case and
        // return only the para.CompareEndpoints(Type, para, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) length,
        // which is the edit range we can actually get from underlying and set back
        public static string GetText(IUIAutomationTextRange range, string rawText)
        {
            if (!string.IsNullOrWhiteSpace(rawText))
            {
                var rangeLength = range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                if (rawText.Length > rangeLength)
                    return rawText.Substring(rawText.Length - rangeLength);
            }
            return rawText;
        }
    }
}
