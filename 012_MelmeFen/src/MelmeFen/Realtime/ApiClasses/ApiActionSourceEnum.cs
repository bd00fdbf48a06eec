/*
 * The UI surface that a reported user action came from.
 */
namespace MelmeFen.Realtime.ApiClasses
{
    public enum ApiActionSourceEnum
    {
        Unknown,
        SmallPopup,
        StandardPopup,
        RealtimeSidebar,
        StandardSidebar
    }
}
