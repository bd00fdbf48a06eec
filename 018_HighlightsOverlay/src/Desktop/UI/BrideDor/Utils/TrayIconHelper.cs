/*
 * Finds the screen rectangle of a notification-area icon by its GUID, or of the taskbar button
 * that opens the hidden icons. It first asks the shell with Shell_NotifyIconGetRect. If that gives
 * nothing usable, it searches the taskbar with UI Automation on AutomationThread. A result with a
 * default Rect and IsOverflowButton false means nothing was found or an error was logged.
 */
using log4net.Core;
using CalnoVex;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UIAText;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;
using AutomationCommon;
using UIAutomationClient;

namespace BrideDor.Utils;

public static class TrayIconHelper
{
    public static async Task<GetTrayIconRectResult> GetTrayIconRectAsync(Guid guid)
    {
        // cbSize must hold the struct's size. Only guidItem identifies the icon; no window handle
        // or icon ID is set.
        var identifier = new NOTIFYICONIDENTIFIER() { cbSize = (uint)Marshal.SizeOf<NOTIFYICONIDENTIFIER>(), guidItem = guid };
        var hr = PInvoke.Shell_NotifyIconGetRect(ref identifier, out var iconLocation);

        // On Windows 11, only a RECT that is taller than it is wide is used directly.
        if (hr == HRESULT.S_OK && !(OsVersion.IsWindows11OrGreater && iconLocation.Width >= iconLocation.Height))
        {
            return new GetTrayIconRectResult() { Rect = iconLocation };
        }
        else if (hr == HRESULT.S_FALSE && !iconLocation.IsEmpty)
        {
            // When the call returns S_FALSE but still gives a rectangle, the code treats that
            // rectangle as the overflow button's and flags it.
            return new GetTrayIconRectResult() { Rect = iconLocation, IsOverflowButton = true };
        }

        // Otherwise, locate the "Show Hidden Icons" button in the taskbar through UI Automation.
        return await AutomationThread.Current.InvokeAsync(() =>
        {
            // Each fallback run creates its own automation object, and the finally block disposes
            // it even after an exception.
            var automation = UIAHelper.CreateAutomation();

            try
            {
                // Searches only the root's direct children for the window whose class is
                // Shell_TrayWnd.
                var editorUIAElementHandle = automation.GetRootElement().FindFirst(TreeScope.TreeScope_Children, automation.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "Shell_TrayWnd"));
                if (editorUIAElementHandle is not null)
                {
                    var elem = editorUIAElementHandle.FindFirst(TreeScope.TreeScope_Descendants, automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "Show Hidden Icons"));

                    if (elem is null)
                    {
                        // If no element is named "Show Hidden Icons", the code finds the element
                        // with AutomationId "TaskbarFrame". The next sibling in the control view
                        // is accepted only when both its AutomationId and its class name match.
                        var taskbarFrameElem = editorUIAElementHandle.FindFirst(TreeScope.TreeScope_Descendants, automation.CreatePropertyCondition(UIA_PropertyIds.UIA_AutomationIdPropertyId, "TaskbarFrame"));

                        if (taskbarFrameElem is not null)
                        {
                            var nextSibling = automation.ControlViewWalker.GetNextSiblingElement(taskbarFrameElem);
                            if (nextSibling is not null && nextSibling.CurrentAutomationId == "SystemTrayIcon" && nextSibling.CurrentClassName == "SystemTray.NormalButton")
                            {
                                elem = nextSibling;
                            }
                        }
                    }
                    if (elem is not null)
                    {
                        return new GetTrayIconRectResult { Rect = elem.CurrentBoundingRectangle.ToRectangle(), IsOverflowButton = true };
                    }
                }
            }
            catch (Exception exc)
            {
                GlobalExceptionHandler.LogError(exc);
            }
            finally
            {
                automation.Dispose();
            }

            // Reached when the taskbar or button was not found, or an exception was caught.
            return new GetTrayIconRectResult();

        });
    }
}

/// <summary>
/// Result for GetTrayIconRectAsync: IsOverflowButton is true whenever Rect belongs to the overflow
/// button rather than to the icon itself.
/// </summary>
public class GetTrayIconRectResult
{
    public Rectangle Rect { get; init; }

    public bool IsOverflowButton { get; init; }
}
