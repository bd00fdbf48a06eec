/*
 * Wraps one Word paragraph as a checkable block and keeps a snapshot from its last check, so later
 * calls can tell whether it needs checking again. SetCheckingAsync records the snapshot: length,
 * revisions flag, text hash, list status and, where supported, the paragraph's TextID. NeedsCheck
 * and ChangedSinceLastCheckAsync compare the live paragraph against that snapshot. Text is read
 * through a text offset map built on the UI context, and the map is cached only when TextID
 * tracking is usable. GetRange turns offsets in the reduced text into a Word range wrapped in an
 * overlay highlight. The block links itself to a WordDocumentList and leaves it on disposal.
 */
using Microsoft.Office.Interop.Word;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.TextPositionMaps;
using MelmeFen.Utils;
using MelmeFen.WordHighlights;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace MelmeFen.Realtime
{
    public class WordDocumentBlock : IDocumentBlock, IDocumentRange
    {
        /// <summary>
        /// A built map together with the revisions setting and paragraph TextID it was built under.
        /// It is reused only while both still match.
        /// </summary>
        private class CachedTextOffsetMap
        {
            public CachedTextOffsetMap(ITextOffsetMap value, bool useRevisions, int textID)
            {
                this.Value = value;
                UseRevisions = useRevisions;
                this.TextID = textID;
            }
            public ITextOffsetMap Value { get; }
            public bool UseRevisions { get; }
            public int TextID { get; }
        }

        private readonly WordDocumentWrapper _documentWrapper;
        private readonly ManagedOffice.ManagedParagraph _paragraph;
        private WordDocumentList _list;
        private int _lastCheckHash;
        private int _lastCheckTextID;
        private readonly Func<string, ApiTextFormatting.FormattingTypeEnum?> _getFormattingTypeFromStyle;
        private int _lastCheckLength;
        private bool _lastCheckIsListItem;
        private bool _lastCheckHasRevisions;
        /// <summary>
        /// Null until the first read, and -1 once reading the paragraph's ParaID has failed.
        /// </summary>
        private int? _cachedParaID;

        private CachedTextOffsetMap _cachedTextOffsetMap;
        /// <summary>
        /// Set once literal character moves have produced text that did not match. From then on
        /// this block always uses the non-empty-character moves.
        /// </summary>
        private bool _alwaysMoveByNonEmptyCharacter = false;
        /// <summary>
        /// True only on Office 2010 or newer when the paragraph reported a nonzero TextID at
        /// construction. It selects TextID comparisons over text hashing or length checks, and it
        /// enables map caching.
        /// </summary>
        private readonly bool _useTextID;
        /// <summary>
        /// True when the reduced text is exactly as long as the paragraph range, meaning text
        /// offsets map one-to-one onto document positions.
        /// </summary>
        private bool _isSimpleText;

        /// <summary>
        /// Returns -1 when no paragraph is held. Otherwise it reads the live start, which also
        /// refreshes the cached start.
        /// </summary>
        public int Start
        {
            get
            {
                if (_paragraph is null) // Disposed
                {
                    return -1;
                }
                return GetStart();
            }
        }

        /// <summary>
        /// Reads both ends from a fresh range and refreshes the cached start. Both ends are -1 when
        /// no paragraph is held.
        /// </summary>
        public void GetEndpoints(out int start, out int end)
        {
            if(_paragraph is null) // Disposed
            {
                start = end = -1;
                return;
            }

            using (var r = _paragraph.Range)
            {
                start = r.Start; end = r.End;
                _cachedStart = start;
            }
        }
        /// <summary>
        /// -1 means no start has been recorded, in which case CachedStart falls back to a live
        /// read.
        /// </summary>
        private int _cachedStart = -1;

        public WordDocumentBlock(WordDocumentWrapper documentWrapper, ManagedOffice.ManagedParagraph wordSelectionParagraph, Func<string, ApiTextFormatting.FormattingTypeEnum?> getFormattingTypeFromStyle, int initialStart)
        {
            _documentWrapper = documentWrapper;
            _paragraph = wordSelectionParagraph;
            _getFormattingTypeFromStyle = getFormattingTypeFromStyle;
            _useTextID = ManagedOffice.OfficeVersion.Is2010OrNewer && _paragraph.TextID != 0;

            _cachedStart = initialStart;
        }

        public ApiLanguageEnum GetLanguage()
        {
            using(var range = _paragraph.Range)
            {
                // Falls back to Unknown when the paragraph's language ID has no API mapping.
                return LanguageUtils.GetApiLanguage((WdLanguageID?)range.LanguageID) ?? ApiLanguageEnum.Unknown;
            }
        }

        /// <summary>
        /// Zeroing the hash makes HasNotBeenChecked true, so the next NeedsCheck call returns true.
        /// </summary>
        public void SetCheckFailed()
        {
            _lastCheckHash = 0;
            _lastCheckTextID = 0;
        }

        public async Task SetCheckingAsync(CancellationToken ct)
        {
            // Dropped first so the text read below builds a fresh map under the current revisions
            // setting.
            InvalidateCachedTextOffsetMap();

            using (var para = _paragraph.Range)
            {
                int length = para.End - para.Start;
                _lastCheckLength = length;
                // Stored before the text is read, because GetTextAsync builds its map using
                // _lastCheckHasRevisions.
                _lastCheckHasRevisions = HasRevisions(para);

                var text = await SynchronizationContextHelper.WithUIContext(GetTextAsync(ct));

                _lastCheckHash = text.GetHashCode();
                // Passes the ListFormat of the range that is already open, so the first lookup
                // needs no second range. Later calls reuse the cached list format.
                _lastCheckIsListItem = IsListItem(() => para.ListFormat);
                // Compares the reduced text length with the range length in document positions.
                // For example, a 40-position range that reduces to 39 characters turns off the
                // direct offset path in GetRange.
                _isSimpleText = text.Length == length;
            }

            if (_useTextID)
            {
                _lastCheckTextID = _paragraph.TextID;
            }
        }

        #region IDocumentBlock Members

        public bool IsDisposed { get; private set; }

        public event EventHandler Disposed;

        /// <summary>
        /// Runs only once. Removing the block from its list may dispose the list when this was its
        /// last block, and Disposed fires after all cleanup.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                InvalidateCachedTextOffsetMap();
                _listFormat?.Dispose();
                _paragraph?.Dispose();
                _list?.RemoveBlock(this);
                _list = null;
                IsDisposed = true;
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null when no paragraph is held. Otherwise it returns the reduced text of the map
        /// built with the revisions setting from the last check.
        /// </summary>
        public async Task<string> GetTextAsync(CancellationToken ct)
        {
            if (_paragraph == null)
            {
                return null;
            }

            var map = await SynchronizationContextHelper.WithUIContext(
                GetTextOffsetMap(_lastCheckHasRevisions, ct));
            return map.GetReducedText();
        }

        /// <summary>
        /// Reuses the cached map while it matches the revisions setting and the paragraph's current
        /// TextID; otherwise it discards the map and builds a new one. A map is stored only when
        /// TextID is usable, since staleness is judged by TextID.
        /// </summary>
        private async Task<ITextOffsetMap> GetTextOffsetMap(bool useRevisions, CancellationToken ct)
        {
            if (_cachedTextOffsetMap != null)
            {
                if (IsCachedTextOffsetMapValid(useRevisions))
                {
                    return _cachedTextOffsetMap.Value;
                }

                InvalidateCachedTextOffsetMap();
            }

            var map = await SynchronizationContextHelper.WithUIContext(
                GetTextOffsetMapImpl(useRevisions, ct));

            if (_useTextID)
            {
                _cachedTextOffsetMap = new CachedTextOffsetMap(map, useRevisions, _useTextID ? _paragraph.TextID : 0);
            }

            return map;
        }

        private Task<ITextOffsetMap> GetTextOffsetMapImpl(bool useRevisions, CancellationToken ct)
        {
            using (var range = _paragraph.Range)
                return WordUtils.GetTextOffsetMapForRangeAsync(range, useRevisions, ct);
        }

        private bool IsCachedTextOffsetMapValid(bool useRevisions)
        {
            return _cachedTextOffsetMap.UseRevisions == useRevisions && _cachedTextOffsetMap.TextID == _paragraph.TextID;
        }

        /// <summary>
        /// Maps the inclusive offsets start..end of the block's reduced text onto a document range
        /// and wraps the range in a highlight. Returns null if any Word call throws.
        /// </summary>
        public IOfficeRange GetRange(int start, int end, Color color, string originalText)
        {
            try
            {
                var document = _documentWrapper.Document;
                var intBlockStart = GetStart();
                ManagedOffice.ManagedRange range;

                if (_isSimpleText)
                {
                    // Direct path for when offsets equal document positions. With a block start of
                    // 100, start 2 and end 4, the range runs from 102 to 105 and covers three
                    // characters.
                    range = document.Range(intBlockStart + start, intBlockStart + end + 1);
                }
                else
                {
                    // Set the range to empty.
                    range = document.Range(intBlockStart, intBlockStart);

                    // Then, add the boundaries. This ensure that even if we are inside an embed or something we'll not break the document.
                    var intStart = start;
                    // The end is inclusive, so the character count is end minus start plus one.
                    var intRange = end - start + 1;
                    // in some versions after 2016 (at least in 2021) MoveStart/MoveEnd behaviour no longer
                    // stops at non-character objects. There is similar behaviour in Excel
                    if (_alwaysMoveByNonEmptyCharacter)
                    {
                        WordUtils.MoveStartByNonEmptyCharacter(range, intStart, document);
                        WordUtils.MoveEndByNonEmptyCharacter(range, intRange, document);
                    }
                    else
                    {
                        range.MoveStart(WdUnits.wdCharacter, intStart);
                        range.MoveEnd(WdUnits.wdCharacter, intRange);
                        // If the range text does not match the expected text, the end is pulled
                        // back to the block start and both moves are redone by non-empty
                        // character. That mode is then kept for later calls on this block.
                        if (range.Text != originalText)
                        {
                            range.End = intBlockStart;
                            WordUtils.MoveStartByNonEmptyCharacter(range, intStart, document);
                            WordUtils.MoveEndByNonEmptyCharacter(range, intRange, document);
                            _alwaysMoveByNonEmptyCharacter = true;
                        }
                    }
                }
                
                //we do not want to reverse the range in highlights, so it is safe to use the underline renderer
                return new WordOverlayHighlight(range, color, false, originalText, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Compares TextIDs when they are usable. Otherwise it rehashes the current reduced text
        /// and compares the result with the stored hash.
        /// </summary>
        public Task<bool> ChangedSinceLastCheckAsync(CancellationToken ct)
        {
            if (_useTextID)
            {
                return Task.FromResult(TextIDChangedSinceLastCheck());
            }

            return TextHashChangedSinceLastCheckAsync(ct);
        }

        private async Task<bool> TextHashChangedSinceLastCheckAsync(CancellationToken ct)
        {
            var text = await GetTextAsync(ct);
            var textHash = text.GetHashCode();
            return textHash != _lastCheckHash;
        }

        private bool TextIDChangedSinceLastCheck()
        {
            return _paragraph.TextID != _lastCheckTextID;
        }

        private bool LengthChangedSinceLastCheck(ManagedOffice.ManagedRange para)
        {
            var length = para.End - para.Start;
            return _lastCheckLength != length;
        }

        private bool HasRevisionsChangedSinceLastCheck(ManagedOffice.ManagedRange range)
        {
            var hasRevisions = HasRevisions(range);
            if (_lastCheckHasRevisions != hasRevisions)
            {
                return true;
            }

            return false;
        }

        private bool IsListItemChangedSinceLastCheck()
        {
            return IsListItem() != _lastCheckIsListItem;
        }

        /// <summary>
        /// A zero hash stands both for a block that was never checked and for one whose check
        /// failed (see SetCheckFailed).
        /// </summary>
        private bool HasNotBeenChecked()
        {
            return _lastCheckHash == 0;
        }

        private bool HasRevisions(ManagedOffice.ManagedRange range)
        {
            // True only when the document wrapper reports revisions and the range itself has
            // revisions.
            return _documentWrapper.HasRevisions && range.HasRevisions(false); //this check get the tracking of the document, so have to be done on the range element
        }

        /// <summary>
        /// A cheaper test than ChangedSinceLastCheckAsync. A block that has not been checked always
        /// needs checking. Otherwise the test compares TextID, or, without TextID, the range length
        /// and, only when revisionsChanged is set, the revisions flag. A change in list status
        /// counts in every case.
        /// </summary>
        public bool NeedsCheck(bool revisionsChanged)
        {
            bool hasChanged;

            if (HasNotBeenChecked())
            {
                return true;
            }

            if (_useTextID)
            {
                hasChanged = TextIDChangedSinceLastCheck();
            }
            else
            {
                using (var para = _paragraph.Range)
                {
                    hasChanged = LengthChangedSinceLastCheck(para) || (revisionsChanged && HasRevisionsChangedSinceLastCheck(para));
                }
            }

            return hasChanged || IsListItemChangedSinceLastCheck();
        }

        public Task<ITextOffsetMap> GetTextOffsetMapAsync(CancellationToken ct)
        {
            return GetTextOffsetMap(_lastCheckHasRevisions, ct);
        }

        public int GetStart()
        {
            return GetStartImpl();
        }

        /// <summary>
        /// Uses the last recorded start and reads the live start only when none has been recorded,
        /// so the value can lag behind edits.
        /// </summary>
        public int CachedStart => _cachedStart == -1 ? GetStartImpl() : _cachedStart;

        /// <summary>
        /// Returns false while no start has been recorded, that is while the value is -1.
        /// </summary>
        public bool TryGetCachedStart(out int value)
        {
            value = _cachedStart;
            return value >= 0;
        }

        private int GetStartImpl()
        {
            using (var range = _paragraph.Range)
            {
                var result = range.Start;

                // Every live read refreshes the cache, so GetStart, Start and GetEndpoints all
                // keep CachedStart current.
                _cachedStart = result;

                return result;
            }
        }        

        /// <summary>
        /// Builds up to two spans, each covering 0..length. One comes from the paragraph style when
        /// its name maps to a formatting type, and the other marks a list item. For example, a list
        /// paragraph in an unmapped style yields only the ListItem span.
        /// </summary>
        public ApiTextFormatting[] GetFormatting(int length)
        {
            var res = new List<ApiTextFormatting>();

            using (var paragraphStyle = _paragraph.Style)
            {
                // A missing style is looked up as an empty name.
                var styleName = paragraphStyle?.NameLocal ?? "";
                var formattingType = _getFormattingTypeFromStyle(styleName);

                if (formattingType.HasValue)
                {
                    res.Add(new ApiTextFormatting
                    {
                        Start = 0,
                        End = length,
                        FormattingType = formattingType,
                        HeadingStyle = styleName
                    });
                }
            }

            if (IsListItem())
            {
                res.Add(new ApiTextFormatting
                {
                    Start = 0,
                    End = length,
                    FormattingType = ApiTextFormatting.FormattingTypeEnum.ListItem
                });
            }
            return res.ToArray();
        }

        public async  Task<DocumentBlockInfo> GetInfoAsync(CancellationToken ct)
        {
            var textOffsetMap = await SynchronizationContextHelper.WithUIContext(GetTextOffsetMapAsync(ct));
            var text = textOffsetMap.GetReducedText();
            // Span lengths follow the reduced text, matching the offsets used by GetRange.
            var formatting = GetFormatting(text.Length);

            var info = new DocumentBlockInfo(text, formatting);
            return info;
        }

        private ManagedOffice.ManagedListFormat _listFormat;
        /// <summary>
        /// The list format object is fetched once and kept until disposal, and later calls only
        /// reread its ListType. Any type other than wdListNoNumbering counts as a list item.
        /// </summary>
        private bool IsListItem(Func<ManagedOffice.ManagedListFormat> getListFormat = null)
        {
            if (_listFormat is null)
            {
                if (getListFormat != null)
                {
                    _listFormat = getListFormat();
                }
                else
                {
                    using (var para = _paragraph.Range)
                    {
                        _listFormat = para.ListFormat;
                    }
                }
            }

            WdListType type = _listFormat.ListType;
            return type != WdListType.wdListNoNumbering;
        }

        /// <summary>
        /// The paragraph's ParaID is read once. A COMException caches -1, so the read is not
        /// retried until InvalidateCachedParaID is called.
        /// </summary>
        internal int CachedParaID
        {
            get
            {
                if (!_cachedParaID.HasValue)
                {
                    try
                    {
                        _cachedParaID = _paragraph.ParaID;
                    }
                    catch (COMException)
                    {
                        _cachedParaID = -1;
                    }
                }

                return _cachedParaID.Value;
            }
        }

        internal void InvalidateCachedParaID() => _cachedParaID = null;

        private void InvalidateCachedTextOffsetMap() => _cachedTextOffsetMap = null;

        #endregion

        #region IDocumentRange Members

        public IDocumentList List => _list;

        public bool CanGetEndpoints => true;

        public bool IsEmpty
        {
            get
            {
                GetEndpoints(out int start, out int end);
                // Equal ends count as empty, including the -1, -1 that GetEndpoints returns when
                // no paragraph is held.
                return start == end;
            }
        }

        public bool NeverChecked => HasNotBeenChecked();

        public int LastCheckLength => _lastCheckLength;

        internal void SetList(WordDocumentList list)
        {
            _list = list;
        }

        /// <summary>
        /// The cast requires a WordDocumentList or null.
        /// </summary>
        void IDocumentBlock.SetList(IDocumentList newList) => SetList((WordDocumentList)newList);

        #endregion

        int IDocumentRange.CompareStart(IDocumentRange targetRange) => CompareStart((WordDocumentBlock)targetRange);

        /// <summary>
        /// A null other sorts this block after it. Otherwise the order follows the cached starts.
        /// </summary>
        int IComparable<IDocumentBlock>.CompareTo(IDocumentBlock other) => other is null ? 1 : CompareStart((WordDocumentBlock)other);

        Task<string> IDocumentRange.GetCurrentTextAsync()
        {
            return GetTextAsync(CancellationToken.None);
        }

        /// <summary>
        /// Negative when this block starts earlier; for example, cached starts 10 and 25 give -15.
        /// Because cached values are used, the order reflects the last recorded starts.
        /// </summary>
        private int CompareStart(WordDocumentBlock targetRange)
        {
            return this.CachedStart - targetRange.CachedStart;
        }
    }
}
