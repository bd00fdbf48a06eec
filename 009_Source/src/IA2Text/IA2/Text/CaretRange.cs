/*
 * Models a collapsed range at one caret offset in an accessible text object. Start and end both
 * return that offset. Selection membership is tested against the first selection, and the bounds,
 * paragraph and clone are all built from the same offset.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using AutomationCommon;
using ManagedIAccessible2;

namespace IA2Text;

internal class CaretRange : IA2Range
{
    private readonly AccessibleText _acc;

    private readonly int _caretOffset;

    public CaretRange(AccessibleText acc, IA2Document document, int? caretOffset = null)
        : base(acc, document, true)
    {
        _acc = acc;
        // The offset is fixed at construction. Without an explicit value, the caret offset is read
        // once, so later caret moves are not reflected.
        _caretOffset = caretOffset ?? _acc.CaretOffset;
    }

    [IA2Operation]
    public override int StartOffset => _caretOffset;

    [IA2Operation]
    public override int EndOffset => _caretOffset;

    [IA2Operation]
    public override bool HasSelection
    {
        get
        {
            if (_acc.NSelections > 0)
            {
                // Only the first selection is checked, and both ends are inclusive. For a
                // selection from 5 to 10, a caret at 10 counts as inside.
                var end = _acc.GetSelection(0, out var start);
                return _caretOffset >= start && _caretOffset <= end;
            }

            return false;
        }
    }
    public override bool IsEmpty => true;

    [IA2Operation]
    public override bool InRange(IA2Range other)
    {
        // Only highlight ranges are supported; any other range type throws.
        return other is HighlightRange highlightRange
            ? highlightRange.HasCaret()
            : throw new NotSupportedException();
    }

    [IA2Operation]
    public override Rectangle[] GetBoundingRectangles()
    {
        try
        {
            return
            [
                _acc.GetCharacterExtents(_caretOffset,
                    IAccessible2Lib.IA2CoordinateType.IA2_COORDTYPE_SCREEN_RELATIVE)
            ];
        }
        catch (COMException)
        {
            // A COM failure yields no rectangles instead of propagating.
            return [];
        }
    }

    public override IA2Paragraph GetParagraph()
    {
        var info = new AccessibleTextInfo(StartObject);

        // In CKEditor, a caret on a placeholder element has no paragraph, so null is returned.
        if (Application.EditorInfo.App == EditorApp.CKEditor
            && info.HasClass("ck-placeholder"))
        {
            return null;
        }

        // A role value of 34 marks the paragraph as a heading.
        var isHeading = info.Role == 34;
        return new IA2Paragraph(StartObject.Clone(), isHeading, Document);
    }

    public override IA2Range Clone()
    {
        // The clone is a plain range with equal start and end over the same accessible object.
        return new SimpleIA2Range(_acc, _caretOffset, _caretOffset, Document);
    }

    protected override void DisposeCore()
    {
        _acc.Dispose();

        base.DisposeCore();
    }
}
