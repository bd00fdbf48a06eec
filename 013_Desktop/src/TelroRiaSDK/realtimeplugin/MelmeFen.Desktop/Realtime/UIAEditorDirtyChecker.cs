/*
 * Decides whether an editor's text changed since the previous call. The document end position is
 * the cheap first test, and a hash of the current paragraph's text is the second. The result
 * depends on the three fields left by the previous call on the same instance, and the check must
 * run on the automation thread.
 */
using AutomationCommon;
using MelmeFen.Office;
using MelmeFen.Utils;
using PRITENOTextObjectModel;
using UIAText;

namespace MelmeFen.Realtime
{
    public class UIAEditorDirtyChecker : IEditorDirtyChecker
    {
        /// <summary>
        /// All three fields start at 0, so the first call reports dirty unless the document end is
        /// also 0.
        /// </summary>
        private int _lastEndDoc;
        private int _lastParagraphStart;
        private int _lastParagraphHash;

        public bool IsDirty(IOfficeRange current)
        {
            AutomationThread.Current.VerifyAccess();

            bool dirty = false;
            using (var uiaDocument = (UIADocument)current.GetRange().Document)
            using (var fullRange = uiaDocument.Content)
            {
                // The document and its content range are disposed after each check, so nothing is
                // held between calls.
                int endDoc = fullRange.End;
                if (_lastEndDoc != endDoc)
                {
                    // If the document size has changed we know it is definitely dirty.
                    dirty = true;
                }
                else
                {
                    // The document size is the same so perhaps only the paragraph has changed.

                    using (var paraRange = ((UIARange)current.GetRange()).GetParagraphRange())
                    {
                        // Moving to another paragraph only records its start and hash and reports
                        // clean; only an edit inside the same paragraph that keeps the size is
                        // reported dirty, e.g. two checks at end 120 with the paragraph at start
                        // 40 whose hash changed give true.
                        if (paraRange.Start != _lastParagraphStart)
                        {
                            // A different paragraph, so remember it for the next check
                            _lastParagraphStart = paraRange.Start;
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

                // Stored on every call, so a size change is reported once and the next call falls
                // through to the paragraph test.
                _lastEndDoc = endDoc;
            }

            return dirty;
        }

        private int GetParagraphHash(IRange paraRange)
        {
            string text = paraRange.Text;
            // Null text hashes to 0.
            return text?.GetHashCode() ?? 0;
        }
    }
}
