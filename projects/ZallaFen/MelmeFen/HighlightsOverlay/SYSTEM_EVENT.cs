namespace MelmeFen.HighlightsOverlay
{
    /// <summary>The WinEvent ids IA2TextEditor hooks.</summary>
    enum SYSTEM_EVENT : uint
    {
        EVENT_OBJECT_LOCATIONCHANGE = 0x800B,
    }
}
