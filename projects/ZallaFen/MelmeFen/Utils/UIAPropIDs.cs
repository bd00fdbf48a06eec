namespace MelmeFen.Utils
{
    /// <summary>UI Automation property ids under the names OneNoteTextEditorListener uses.</summary>
    static class UIAPropIDs
    {
        /// <summary>UIA_HasKeyboardFocusPropertyId.</summary>
        public const int kHasKeyboardFocusProp = 30008;
    }
}
