/*
 * Reads the text of a selection that may span several sibling accessible text objects by joining
 * the start object's tail, each text-capable sibling in between and the end object's head. Once
 * clamped to one paragraph, the range holds an IA2Paragraph, listens to its TextChanged event and
 * moves its offsets by the diffs it reports, so it follows edits. Disposing it unsubscribes and
 * releases that paragraph.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DiffMatchPatch;
using ManagedIAccessible2;
using static MelmeFen.Realtime.DiffMatchPatchExtensions;
using AutomationCommon;

namespace IA2Text
{
    internal partial class SelectionRange : IA2Range
    {
        /// <summary>
        /// One shared instance, used here only to map offsets through a diff list with diff_xIndex.
        /// </summary>
        private static readonly diff_match_patch Dmp = new diff_match_patch();
        private IA2Paragraph _para;
        /// <summary>
        /// Makes ClampToParagraph run once, so the handler is never attached twice, and tells Clone
        /// to clamp the copy as well.
        /// </summary>
        private bool _clampedToParagraph;


        internal SelectionRange(AccessibleText startObj, int startOffset, AccessibleText endObj, int endOffset, IA2Document document) : base(startObj, startOffset, endObj, endOffset, document, false)
        {
        }


        override public string Text => (_para != null) ? string.Concat(_para.GetTextChunks(StartOffset, EndOffset)) : GetText();


        public override bool IsEmpty => StartObject.IsEqual(EndObject) && StartOffset == EndOffset;


        public override bool IsLive => _para != null;


        public override IA2Range Clone()
        {
            // The clone gets its own paragraph and subscription instead of sharing _para, so
            // disposing one range leaves the other live.
            var clone = new SelectionRange(StartObject, StartOffset, EndObject, EndOffset, Document);
            if (_clampedToParagraph)
            {
                clone.ClampToParagraph();
            }

            return clone;
        }

        public override void ClampToParagraph()
        {
            if (_clampedToParagraph)
            {
                return;
            }

            // A range across several objects is cut back to the start object and runs to its last
            // character; e.g. a start at offset 3 in a 10-character object gives a range of 3 to
            // 10.
            if (!StartObject.IsEqual(EndObject))
            {
                EndObject = StartObject;
                EndOffset = StartObject.NCharacters;
            }

            _para = GetParagraph();
            _para.TextChanged += OnParagraphTextChanged;

            _clampedToParagraph = true;
        }

        public override IA2Paragraph GetParagraph()
        {
            return GetParagraph(StartObject);
        }

        public override IEnumerable<IA2Paragraph> GetParagraphs()
        {
            // The start object is always yielded. The siblings are then walked by index under
            // StartObject.Parent, so start and end are taken to share that parent.
            yield return GetParagraph(StartObject);
            if (!StartObject.IsEqual(EndObject))
            {
                int i = StartObject.IndexInParent;
                int endObjectIndex = EndObject.IndexInParent;

                // A gap of one means the two objects are adjacent and no child lies between them.
                if ((endObjectIndex - i) > 1)
                {
                    using (var parent = StartObject.Parent)
                    {
                        for (int j = i + 1; j < endObjectIndex; j++)
                        {
                            Accessible2 child;
                            // Children that can't be fetched or have no text interface are skipped
                            // without error.
                            if (parent.TryGetChild(j, out child))
                            {
                                var textChild = child.AsAccessibleText();
                                if (textChild != null)
                                {
                                    yield return GetParagraph(textChild);
                                }
                            }
                        }
                    }
                }

                yield return GetParagraph(EndObject);
            }
        }

        protected override void DisposeCore()
        {
            if (_para != null)
            {
                // The handler is detached before disposal so the paragraph no longer calls back
                // into this range.
                _para.TextChanged -= OnParagraphTextChanged;
                _para.Dispose();
                _para = null;
            }

            base.DisposeCore();
        }


        private IA2Paragraph GetParagraph(AccessibleText acc)
        {
            var info = new AccessibleTextInfo(acc);
            // List items are marked as block paragraphs.
            bool isBlock = info.Role == (int)System.Windows.Forms.AccessibleRole.ListItem;

            // A clone is passed so the paragraph holds its own reference rather than the caller's.
            return new IA2Paragraph(acc.Clone(), isBlock, Document);
        }

        private string GetText()
        {
            if (StartObject.IsEqual(EndObject))
            {
                return GetText(StartObject, StartOffset, EndOffset);
            }

            var text = new StringBuilder();
            // The start object's text is requested from StartOffset with -1 as the end, the same
            // end the middle children use.
            text.Append(GetText(StartObject, StartOffset, -1));
            int i = StartObject.IndexInParent;
            int endObjectIndex = EndObject.IndexInParent;

            if ((endObjectIndex - i) > 1)
            {
                using (var parent = StartObject.Parent)
                {
                    for (int j = i + 1; j < endObjectIndex; j++)
                    {
                        Accessible2 child;
                        if (parent.TryGetChild(j, out child))
                        {
                            var textChild = child.AsAccessibleText();
                            if (textChild != null)
                            {
                                text.Append(GetText(textChild, 0, -1));
                            }
                        }
                    }
                }
            }
            text.Append(GetText(EndObject, 0, EndOffset));

            return text.ToString();
        }


        private string GetText(AccessibleText acc, int startOffset, int endOffset)
        {
            // A short-lived paragraph over a clone, disposed as soon as its text has been read.
            using (var para = new IA2Paragraph(acc.Clone(), false, Document))
            {
                return para.GetText(startOffset, endOffset);
            }
        }

        private void OnParagraphTextChanged(object sender, List<Diff> diffs)
        {
            CalculateOffsets(
                diffs,
                this,
                out int startOffsetDelta,
                out int endOffsetDelta);

            var charCount = StartObject.NCharacters;
            // Clamping keeps start within 0 and charCount and end between the new start and
            // charCount; e.g. start 5 with delta -8 becomes 0.
            StartOffset = MathEx.Clamp(StartOffset + startOffsetDelta, 0, charCount);
            EndOffset = MathEx.Clamp(EndOffset + endOffsetDelta, StartOffset, charCount);
        }

        private static void CalculateOffsets(List<Diff> diffs, IA2Range r, out int startOffset, out int endOffset)
        {
            // A lone insert means the old text had no characters to map through, so both deltas
            // are zero.
            if (diffs.Count == 1 && diffs[0].operation == Operation.INSERT)
            {
                // Collapse the ends
                startOffset = 0;
                endOffset = 0;
                return;
            }

            // The events may be reported on a different paragraph,
            // but diffs will always be paragraph-relative
            // Therefore, we must convert the object offset into a paragraph offset
            // to perform the necessary calculations
            int localStartOffset = r.StartOffset;
            int localEndOffset = r.EndOffset;

            var diff = Dmp;
            // Maps an old index to the new text. With diffs [EQUAL "ab", INSERT "xyz", EQUAL "cd"]
            // and an old offset of 3, the inserted 3 characters give a new index of 6.
            int newInsertIndex = diff.diff_xIndex(diffs, localStartOffset, false);
            int newDeleteIndex = diff.diff_xIndex(diffs, localEndOffset, false);

            // These are deltas, not positions: the caller adds them to the current offsets.
            startOffset = newInsertIndex - localStartOffset;
            endOffset = newDeleteIndex - localEndOffset;
        }
    }
}
