namespace PRITENOTextObjectModel.TomValues
{
    /// <summary>
    /// The constants of the Text Object Model (tomConstants of tom.h). The desktop's AttachedEditorBase imports this
    /// namespace but names none of them yet, so none is declared.
    /// </summary>
    public enum tomConstants
    {
    }
}
