/*
 * Wraps a UI Automation text range array so that each element becomes a UIARange only when it is
 * first indexed, and is then cached by position for reuse; the shared Empty instance has length
 * zero.
 */
using CalnoVex;
using System;
using UIAutomationClient;

namespace UIAText
{
    public class UIARangeArray
    {
        private readonly IUIAutomationTextRangeArray _source;
        /// <summary>
        /// Cache slots filled lazily by the indexer, where null means not yet wrapped; for Empty
        /// this stays null, but its Length of 0 makes the indexer throw before the array is
        /// touched.
        /// </summary>
        private readonly UIARange[] _items;
        private readonly UIADocument _document;
        private UIARangeArray()
        {

        }

        public UIARangeArray(IUIAutomationTextRangeArray source, int length, UIADocument document)
        {
            _source = source;
            this.Length = length;
            this._items = new UIARange[length];
            _document = document;
        }

        public int Length { get; }

        public UIARange this[int index]
        {
            get
            {
                if (index < 0 || index >= this.Length)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                UIARange range = _items[index];
                if (range == null)
                {
                    range = new UIARange(_source.GetElement(index), _document, "", false);
                    _items[index] = range;
                }

                return range;
            }
        }

        public static readonly UIARangeArray Empty = new UIARangeArray();
    }
}
