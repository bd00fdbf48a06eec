using AutomationCommon;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Utils;
using System;
using System.Linq;

namespace MelmeFen.HighlightsOverlay
{
    public class UIAHighlightTagCache : HighlightTagCache
    {
        public UIAHighlightTagCache(bool canScrollIntoView, bool canGetDistanceBetweenRangeEndpoints, IAnalysisContext analysisContext) : base(canScrollIntoView, canGetDistanceBetweenRangeEndpoints, analysisContext)
        {
        }

        /// <summary>
        /// Use a faster method for inserting items in order should we start getting the document text for UIA editors.
        /// </summary>
        protected override void InsertOrderedCore(DocumentBlockData blockData)
        {
            if (CurrentOrderedData.Count == 0 || blockData.CompareTo(CurrentOrderedData.Last()) > 0)
            {
                // Adding to the end of a sorted list is much faster.
                CurrentOrderedData.Add(blockData);
            }
            else
            {
                // Using Binary search is also faster than sorting the list afterwards.
                int index = CurrentOrderedData.BinarySearch(blockData);
                if (index < 0)
                {
                    CurrentOrderedData.Insert(~index, blockData);
                }
            }
        }
    }
}
