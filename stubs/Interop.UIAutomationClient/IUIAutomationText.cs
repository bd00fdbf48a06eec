// Stand-in for the text interfaces of UIAutomationClient (UIAutomationClient.h): IUIAutomationTextPattern, IUIAutomationTextPattern2,
// IUIAutomationTextRange and IUIAutomationTextRangeArray. The methods stand in Windows' vtable order; a slot that the code does
// not call keeps a parameterless placeholder named after it (prefix "_"). IUIAutomationTextPattern2 repeats its base's slots, as COM interop needs.
using System.Runtime.InteropServices;

namespace UIAutomationClient
{
    [ComImport, Guid("32EBA289-3583-42C9-9C59-3B6D9A1E9B6A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTextPattern
    {
        void _RangeFromPoint();
        void _RangeFromChild();
        IUIAutomationTextRangeArray GetSelection();
        IUIAutomationTextRangeArray GetVisibleRanges();
        IUIAutomationTextRange DocumentRange { get; }
    }

    [ComImport, Guid("506A921A-FCC9-409F-B23B-37EB74106872"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTextPattern2 : IUIAutomationTextPattern
    {
        new void _RangeFromPoint();
        new void _RangeFromChild();
        new IUIAutomationTextRangeArray GetSelection();
        new IUIAutomationTextRangeArray GetVisibleRanges();
        new IUIAutomationTextRange DocumentRange { get; }
        void _get_SupportedTextSelection();
        void _RangeFromAnnotation();
        IUIAutomationTextRange GetCaretRange(out int isActive);
    }

    [ComImport, Guid("A543CC6A-F4AE-494B-8239-C814481187A8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTextRange
    {
        IUIAutomationTextRange Clone();
        int Compare(IUIAutomationTextRange range);
        int CompareEndpoints(TextPatternRangeEndpoint srcEndPoint, IUIAutomationTextRange range, TextPatternRangeEndpoint targetEndPoint);
        void ExpandToEnclosingUnit(TextUnit textUnit);
        void _FindAttribute();
        void _FindText();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributeValue(int attr);
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]
        double[] GetBoundingRectangles();
        void _GetEnclosingElement();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText(int maxLength);
        int Move(TextUnit unit, int count);
        int MoveEndpointByUnit(TextPatternRangeEndpoint endpoint, TextUnit unit, int count);
        void MoveEndpointByRange(TextPatternRangeEndpoint srcEndPoint, IUIAutomationTextRange range, TextPatternRangeEndpoint targetEndPoint);
        void Select();
        void _AddToSelection();
        void _RemoveFromSelection();
        void ScrollIntoView(int alignToTop);
    }

    [ComImport, Guid("CE4AE76A-E717-4C98-81EA-47371D028EB6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTextRangeArray
    {
        int Length { get; }
        IUIAutomationTextRange GetElement(int index);
    }
}
