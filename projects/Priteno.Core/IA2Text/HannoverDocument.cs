namespace IA2Text;

// The field of the partial HannoverDocument: the caret range it finds or follows.
internal partial class HannoverDocument
{
    private CaretRange _caretRange;
}
