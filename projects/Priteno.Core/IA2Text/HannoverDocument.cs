namespace IA2Text;

// The field half of 009's C_/Hannover/HannoverDocument.cs: the caret range it finds or follows.
internal partial class HannoverDocument
{
    private CaretRange _caretRange;
}
