/*
 * Word-specific document that refreshes its tracked paragraph ranges and creates them as
 * WordParagraphRange objects. CreateParagraphRange supplies the range type that
 * UpdateTrackedRangesCore later selects with OfType, so tracked ranges of any other type are left
 * untouched.
 */
using CalnoVex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Windows.Win32;
using Windows.Win32.Foundation;
using UIAutomationClient;

namespace UIAText
{
    // Variables are conforming to code standards
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CS0693


    internal class WordDocument : UIADocument
    {
        internal WordDocument(IUIAutomationTextPattern textPattern, IUIAutomationElement editor, UIAApplication application): 
            base(textPattern, editor, application)
        { }

        protected override void UpdateTrackedRangesCore()
        {
            var trackedRanges = this.TrackedRanges;
            if (trackedRanges.Count > 0)
            {
                var deadRanges = new List<TrackedRange>();
                // Limits logging to the first unexpected exception in each update; later ones are
                // swallowed so that one failing range does not stop the remaining ranges from
                // refreshing.
                bool loggingException = false;
                foreach (WordParagraphRange range in trackedRanges.OfType<WordParagraphRange>())
                {
                    try
                    {
                        range.Refresh();
                    }
                    catch (COMException ce) when (ce.IsElementNotAvailableException())
                    {
                        // An element-not-available COM error marks the range as dead; it is only
                        // collected here and is disposed after the loop.
                        deadRanges.Add(range);
                    }
                    catch (Exception ex)
                    {
                        if (!loggingException)
                        {
                            GlobalExceptionHandler.LogError(ex);
                            loggingException = true;
                        }
                    }
                } 

                // Disposal is queued asynchronously on the current automation worker thread's
                // dispatcher; the explicit cast requires the calling thread to be a WorkerThread,
                // otherwise it throws InvalidCastException.
                if (deadRanges.Count > 0)
                {
                    ((AutomationCommon.WorkerThread)AutomationCommon.AutomationThread.Current).Dispatcher.BeginInvoke(new Action(() =>
                    {
                        deadRanges.ForEach(x => x.Dispose());
                    }));
                }
            }
        }


        #region Overrides
        internal override ParagraphRange CreateParagraphRange(IUIAutomationTextRange para, string origin = "")
        {
            return new WordParagraphRange(para, this, origin);
        }
        #endregion
    }
#pragma warning restore CS0693
#pragma warning restore IDE1006 // Naming Styles
}
