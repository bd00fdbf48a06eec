/*
 * Shifts rectangles reported for a window by the gap between the accessible object obtained for
 * the window handle and the Document-role child beneath it. Both objects are looked up once in the
 * constructor and held until Dispose, while each CorrectBounds call re-reads their current
 * locations. If either lookup fails, bounds pass through unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ManagedIAccessible2;
using Windows.Win32.Foundation;

namespace MelmeFen.HighlightsOverlay
{
    /// <summary>
    /// Corrects bounds by the offset between the location of the window's render widget host
    /// and the location of its document node, found through ManagedIAccessible2's API.
    /// </summary>
    internal class ChromeBoundsCorrector : IDisposable
    {
        private readonly HWND _hwnd;
        private readonly Accessible _renderWidgetHost;
        private readonly Accessible _document;
        
        public ChromeBoundsCorrector(IntPtr hwnd)
        {
            _hwnd = (HWND)hwnd;
            _renderWidgetHost = FindRenderWidgetHost();
            _document = FindDocument(_renderWidgetHost);
        }

        /// <summary>
        /// Example: host at (100, 200) and document at (110, 260) give an offset of (-10, -60), so
        /// original bounds at (500, 400) come back at (490, 340) with the same size.
        /// </summary>
        public Rectangle CorrectBounds(Rectangle originalBounds)
        {
            if (_renderWidgetHost is null || _document is null)
            {
                return originalBounds;
            }
            Rectangle renderWidgetRect = _renderWidgetHost.GetLocation();
            Rectangle docRect = _document.GetLocation();
            Point offset = new Point(renderWidgetRect.X - docRect.X, renderWidgetRect.Y - docRect.Y);
            Rectangle result = originalBounds;
            result.Offset(offset);
            return result;
        }

        public void Dispose()
        {
            _renderWidgetHost?.Dispose();
            _document?.Dispose();
        }

        private Accessible FindRenderWidgetHost()
        {
            try
            {
                // Any exception leaves _renderWidgetHost null, which turns CorrectBounds into a
                // pass-through.
                return Accessible.FromWindow((IntPtr)_hwnd, 0);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the first child whose role is Document and disposes every other child. If the role
        /// query throws, document stays null and all children are disposed; a null host yields null
        /// without touching anything.
        /// </summary>
        private static Accessible FindDocument(Accessible host)
        {
            Accessible document = null;
            if (host is object)
            {
                var children = host.GetChildren();
                try
                {
                    document = Array.Find(children, x => x.GetRole(0) == AccessibleRole.Document);
                }
                catch
                {
                }
                finally
                {
                    foreach (var child in children)
                    {
                        if (child != document)
                        {
                            child.Dispose();
                        }
                    }
                }

            }

            return document;
        }
    }
}
