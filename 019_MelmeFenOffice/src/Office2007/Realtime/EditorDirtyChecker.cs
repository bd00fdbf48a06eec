/*
 * Decides whether the editor's view needs a refresh by comparing the Word document's current state
 * with values kept from the previous call. IsDirty first compares the document's end position.
 * Only when that is unchanged does it look at the first paragraph of the given range, comparing
 * its text hash and then its on-screen height. The kept fields persist between calls, so the
 * result depends on call order. For example, the first call on a non-empty document reports dirty
 * because the stored end starts at 0.
 */
using ManagedOffice;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Office;

namespace MelmeFen.Realtime
{
    public class EditorDirtyChecker : IEditorDirtyChecker
    {
        /// <summary>
        /// Document end position seen on the previous call. It is rewritten on every call, whether
        /// or not the call reports dirty.
        /// </summary>
        private int _lastEndDoc = 0;
        private int _lastParagraphId = 0;
        private int _lastParagraphHash = 0;
        /// <summary>
        /// Height of the remembered first paragraph as reported by the overlaid window, or 0 when
        /// no visible window was available.
        /// </summary>
        private int _lastPixelHeight = 0;
        private readonly IOverlaidWindow _window;

        public EditorDirtyChecker(IOverlaidWindow window)
        {
            _window = window;
        }

        public bool IsDirty(IOfficeRange current)
        {
            var isDirty = false;

            using (var doc = ((ManagedRange)current.GetRange()).Document)
            using (var activeDocRange = doc.Range())
            {
                // make sure the document has changed
                int endDoc = activeDocRange.End;
                // A changed end position reports dirty without touching the paragraph baseline, so
                // those fields keep their older values until a later call reaches the else branch.
                if (_lastEndDoc != endDoc)
                {
                    isDirty = true;
                }
                // make sure the first paragraph has changed
                else
                {
                    using (var paragraphs = ((ManagedRange)current.GetRange()).Paragraphs)
                    {
                        if (paragraphs.Count > 0)
                        {
                            using (var oPara1 = paragraphs.First)
                            using (var oParaRange1 = oPara1.Range)
                            {
                                // Reaching a different first paragraph only resets the baseline
                                // and does not report dirty by itself. The next call then compares
                                // against this paragraph.
                                if (oParaRange1.Start != _lastParagraphId)
                                {
                                    _lastParagraphId = oParaRange1.Start;
                                    _lastParagraphHash = GetParagraphHash(oParaRange1);
                                    _lastPixelHeight = GetParagraphPixelHeight(oParaRange1);
                                }
                                else
                                {
                                    var paragraphHash = GetParagraphHash(oParaRange1);
                                    if (paragraphHash != _lastParagraphHash)
                                    {
                                        _lastParagraphHash = paragraphHash;
                                        isDirty = true;
                                    }
                                    else
                                    {
                                        // Failures while measuring the height are swallowed, and
                                        // the call then reports clean.
                                        try
                                        {
                                            var paragraphPixelHeight = GetParagraphPixelHeight(oParaRange1);
                                            if (paragraphPixelHeight != _lastPixelHeight)
                                            {
                                                _lastPixelHeight = paragraphPixelHeight;
                                                isDirty = true;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }

                // Stored after either branch, so the next call compares against this end position.
                _lastEndDoc = endDoc;
            }

            return isDirty;
        }

        private int GetParagraphHash(ManagedRange paraRange)
        {
            // A null paragraph text hashes to 0.
            return paraRange.Text?.GetHashCode() ?? 0;
        }

        private int GetParagraphPixelHeight(ManagedRange paraRange)
        {
            int left = 0, top = 0, width = 0, height = 0;
            // Returns 0 while no visible window is available, so the height comparison stays
            // unchanged during that time.
            if (_window.SupportsVisibleWindow && _window.Window != null)
            {
                ((ManagedWindow)_window.Window).GetPoint(out left, out top, out width, out height, paraRange);
                return height;
            }

            return 0;
        }
    }
}
