/*
 * Wraps a text range and produces a position map that matches the range's runtime type.
 */
using System;
using System.Threading;
using MelmeFen.Text;
using MelmeFen.TextPositionMaps;
using MelmeFen.ViewModels.Interfaces;
using PRITENOTextObjectModel;
using IA2IRange = IA2Text.IA2Range;
using UIAIRange = UIAText.UIARange;

namespace MelmeFen.Text
{
    public class DesktopSelectionWrapper : ISelectionWrapper
    {
        private readonly IRange _range;

        public DesktopSelectionWrapper(IRange range)
        {
            // A null range is rejected here, so GetText never has to handle one.
            _range = range ?? throw new ArgumentNullException(nameof(range));
        }

        /// <summary>
        /// Each call builds a new map around the same range. The progress, cancellation and
        /// check-only arguments are not used.
        /// </summary>
        public ITextPositionMap GetText(IProgress progress, CancellationToken ct = default(CancellationToken), bool isCheckOnly = false)
        {
            switch (_range)
            {
                case UIAIRange uiaRange:
                    return new UIATextPositionMap(uiaRange);
                case IA2IRange ia2Range:
                    return new IA2TextPositionMap(ia2Range);
                default:
                    // Any range type other than the UIA and IA2 ones is rejected.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Has nothing to release. For a UIA range, the map's base class disposes the range.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
