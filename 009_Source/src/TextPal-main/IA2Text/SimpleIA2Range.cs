using System.Runtime.CompilerServices;



namespace IA2Text
{
    using ManagedIAccessible2;

    /// <summary>
    /// Know the start and stop index of a specific paragraph.
    /// </summary>
    internal class SimpleIA2Range : IA2Range
    {
        public SimpleIA2Range(AccessibleText accessible, int startOffset, int endOffset, IA2Document document,
            bool suppressDispose = false)
            : base(accessible, startOffset, accessible, endOffset, document, suppressDispose)
        {
        }

        /// <summary>
        /// Get the text from this range.
        /// May contain leading/trailing spaces/newlines and any preceding tabs/listmarkers.
        /// </summary>
        [IA2Operation]
        public override string Text => this.GetText();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        string GetText()
        {
            return this.StartObject.GetText(this.StartOffset, this.EndOffset);
        }
    }
}
