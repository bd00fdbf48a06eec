/*
 * Runs the same two-stage dirty test as the endpoint-based checker, but measures the document by
 * the length of its full text. It identifies the paragraph by a collapsed range kept from the
 * previous call, compared with CompareEndpoints, so no numeric offsets are read. Read-only ranges
 * short-circuit to clean. The check must run on the automation thread.
 */
using AutomationCommon;
using MelmeFen.Office;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Realtime
{
    /// <summary>
    /// Optimized for editors where getting range endpoints is very slow.
    /// </summary>
    public class UIAEditorDirtyCheckerWithoutRangeEndpoints : IEditorDirtyChecker
    {
        private int _lastEndDoc;
        /// <summary>
        /// A clone of the last paragraph range, collapsed to its start; this instance owns it and
        /// disposes it when it is replaced.
        /// </summary>
        private UIARange _lastParagraphStart;
        private int _lastParagraphHash;

        public bool IsDirty(IOfficeRange current)
        {
            AutomationThread.Current.VerifyAccess();

            bool dirty = false;
            var uiaRange = (UIARange)current.GetRange();
            if (uiaRange.IsReadOnly)
            {
                // Read-only ranges never need checking.
                return false;
            }
            using (var uiaDocument = uiaRange.Document)
            using (var fullRange = uiaDocument.Content)
            {
                // Counts characters, so an edit that keeps the length, such as replacing one
                // letter with another, falls through to the paragraph test.
                int endDoc = fullRange.Text.Length;
                if (_lastEndDoc != endDoc)
                {
                    // If the document size has changed we know it is definitely dirty.
                    _lastEndDoc = endDoc;
                    dirty = true;
                }
                else
                {
                    // The document size is the same so perhaps only the paragraph has changed.

                    using (var paraRange = uiaRange.GetParagraphRange())
                    {
                        bool paragraphIsDifferent = false;
                        try
                        {
                            // A null marker on the first comparison, or any exception from the
                            // comparison, counts as a new paragraph. That only re-records the
                            // marker and hash and reports clean.
                            paragraphIsDifferent = _lastParagraphStart is null
                                || paraRange.CompareEndpoints(RangeEndpoint.Start, _lastParagraphStart, RangeEndpoint.Start) != 0;
                        }
                        catch
                        {
                            paragraphIsDifferent = true;
                        }

                        if (paragraphIsDifferent)
                        {
                            // A different paragraph, so remember it for the next check
                            _lastParagraphStart?.Dispose();
                            // Cloned because paraRange is disposed when its using block ends;
                            // collapsing keeps only the start position for the next comparison.
                            _lastParagraphStart = paraRange.Clone();
                            _lastParagraphStart.Collapse(RangeEndpoint.Start);
                            _lastParagraphHash = GetParagraphHash(paraRange);
                        }
                        else
                        {
                            int paragraphHash = GetParagraphHash(paraRange);
                            if (paragraphHash != _lastParagraphHash)
                            {
                                _lastParagraphHash = paragraphHash;
                                dirty = true;
                            }
                        }
                    }
                }
            }

            return dirty;
        }

        private int GetParagraphHash(IRange paraRange)
        {
            string text = paraRange.Text;
            return text?.GetHashCode() ?? 0;
        }
    }
}
