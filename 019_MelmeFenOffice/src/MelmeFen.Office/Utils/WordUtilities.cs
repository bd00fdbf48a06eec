/*
 * Reads and writes the formatting of a Word range through COM with retries. Each helper allows ten
 * COMExceptions; after each one it uses up a try and pumps the Windows Forms message queue with
 * DoEvents before trying again. Other exceptions are swallowed without using up a try. When the
 * tries run out, the getters return fixed defaults.
 */
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using CalnoVex;
using PRITENOTextObjectModel;

namespace MelmeFen.Utils
{
    internal static class WordUtilities
    {
        #region Backgound Color

        public static WdColor GetBackgroundColor(ManagedRange r)
        {
            var localTries = 10;
            while (localTries > 0)
            {
                try
                {
                    return r.Font.Shading.BackgroundPatternColor;
                }
                catch (COMException)
                {
                    try
                    {
                        localTries--;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
            // Returned after ten COM failures, so callers cannot tell a failure from genuinely
            // automatic shading.
            return WdColor.wdColorAutomatic;
        }

        public static void SetBackgroundColor(ManagedRange r, WdColor c)
        {
            var localTries = 10;
            while (localTries > 0)
            {
                try
                {
                    // The Font and Shading wrappers are disposed on every attempt. A range whose
                    // Text is null leaves the loop without setting anything.
                    using (var f = r.Font)
                    {
                        if (r.Text == null)
                            break;
                        using (var s = f.Shading)
                        {
                            s.BackgroundPatternColor = c;
                            // break ends the retry loop after a successful set, and the using
                            // blocks still dispose their objects.
                            break;
                        }
                    }
                }
                catch (COMException)
                {
                    try
                    {
                        localTries--;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Underline

        public static WdUnderline GetUnderline(ManagedRange r)
        {
            var localTries = 10;
            while (localTries > 0)
            {
                try
                {
                    using (var f = r.Font)
                        return f.Underline;
                }
                catch (COMException)
                {
                    try
                    {
                        localTries--;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            // The fallback after ten COM failures reports the range as not underlined.
            return WdUnderline.wdUnderlineNone;
        }

        #endregion Underline
    }
}
