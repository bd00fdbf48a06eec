/*
 * Wraps one IA2 paragraph as a checkable document block for the realtime checker, adding a
 * per-block text cache and a snapshot of the text last sent for checking. GetText fills the cache
 * from the paragraph once and InvalidateCache empties it, so every read between two invalidations
 * sees the same string. SetCheckingAsync stores the snapshot, SetCheckFailed clears it, and
 * NeedsCheck and ChangedSinceLastCheckAsync compare the cached text against it. Most members must
 * run on the automation thread and throw ObjectDisposedException once the block, or the paragraph
 * it owns, has been disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutomationCommon;
using IA2Text;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.WordHighlights;

namespace MelmeFen.Realtime {
    internal class IA2DocumentBlock : IDocumentBlock {
        #region Fields

        /// <summary>
        /// Owned by this block: disposing the block disposes the paragraph, and the paragraph's own
        /// Disposed event disposes the block.
        /// </summary>
        private readonly IA2Paragraph _para;
        private readonly IUserSettings _userSettings;
        /// <summary>
        /// Text captured when the block was last handed out for checking; null means it was never
        /// checked or the last check failed, and NeedsCheck treats null as needing a check.
        /// </summary>
        private string _lastCheckText; // USE WITH CARE
        /// <summary>
        /// Null until GetText first reads the paragraph; cleared by InvalidateCache so that the
        /// next read goes back to the paragraph.
        /// </summary>
        private string _cachedText;

        #endregion

        #region Constructors

        public IA2DocumentBlock(IA2Paragraph paragraph, IUserSettings userSettings)
        {
            _para = paragraph;
            _userSettings = userSettings;

            // If the underlying paragraph is disposed it becomes unusable and we dispose the block
            // allowing the document wrapper to discard or replace it.
            _para.Disposed += OnParaRangeDisposed;
        }

        #endregion

        #region Properties

        public IA2Paragraph Paragraph => _para;

        /// <summary>
        /// Key used by the virtual document's GetBlockById to match incoming paragraphs to existing
        /// blocks.
        /// </summary>
        public int Id => _para.UniqueID;

        #endregion

        #region IDocumentRange Members

        public bool IsDisposed { get; private set; }

        public IDocumentList List
        {
            get
            {
                VerifyAccess();
                return null;
            }
        }
        /// <summary>
        /// Returns false whenever it does not throw, so GetEndpoints can never produce values for
        /// this block type.
        /// </summary>
        public bool CanGetEndpoints
        {
            get
            {
                VerifyAccess();
                return false;
            }
        }
        public bool IsEmpty
        {
            get
            {
                VerifyAccess();
                return _para.IsEmpty;
            }
        }
        /// <summary>
        /// Reads the paragraph directly without VerifyAccess, so it does not throw the block's own
        /// ObjectDisposedException.
        /// </summary>
        public bool IsAlive => _para.IsAlive;

        public event EventHandler Disposed;

        /// <summary>
        /// Completes synchronously, using the same text comparison as NeedsCheck.
        /// </summary>
        public Task<bool> ChangedSinceLastCheckAsync(CancellationToken ct)
        {
            VerifyAccess();
            return Task.FromResult(TextChangedSinceLastCheck());
        }

        /// <summary>
        /// Idempotent: only the first call disposes the paragraph and raises Disposed. It does not
        /// call VerifyAccess.
        /// </summary>
        public void Dispose()
        {
            if (!IsDisposed)
            {
                _para.Dispose();
                IsDisposed = true;

                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void GetEndpoints(out int start, out int end)
        {
            VerifyAccess();
            // Because CanGetEndpoints returns false, this call throws NotSupportedException and
            // the throw below is not reached.
            ThrowIfCanNotGetEndpoints();

            throw new NotSupportedException();
        }

        public int CompareStart(IDocumentRange targetRange)
        {
            VerifyAccess();
            // Both blocks must be IA2DocumentBlock instances, or this cast throws
            // InvalidCastException; the order itself comes from the paragraphs' CompareTo.
            var t = (IA2DocumentBlock)targetRange;
            return _para.CompareTo(t._para);
        }
        #endregion

        #region IComparable<IDocumentBlock> Implementation

        public int CompareTo(IDocumentBlock other)
        {
            // A null block sorts before this one.
            if (other == null) return 1;
            return CompareStart(other);
        }

        #endregion

        #region IDocumentBlock Members

        public bool NeverChecked { get { return HasNotBeenChecked(); } }
        /// <summary>
        /// Zero both before the first check and after a failed check, since both leave the snapshot
        /// null.
        /// </summary>
        public int LastCheckLength { get { return _lastCheckText?.Length ?? 0; } }

        public ApiTextFormatting[] GetFormatting(int length)
        {
            VerifyAccess();
            // HAVE NO IDEA HOW TO DISCOVER THIS!
            var formats = new List<ApiTextFormatting>();
            // Example: a list-item paragraph with length 12 gets one ListItem span from 0 to 12;
            // any other paragraph gets an empty array.
            if (_para.IsListItem) {
                formats.Add(new ApiTextFormatting { Start = 0, End = length, FormattingType=ApiTextFormatting.FormattingTypeEnum.ListItem });
            }
            
            return formats.ToArray();
        }

        public Task<DocumentBlockInfo> GetInfoAsync(CancellationToken ct)
        {
            VerifyAccess();
            string text = GetText();
            // The spans are sized to the text length, so they cover the whole block.
            var formatting = GetFormatting(text.Length);
            return Task.FromResult(new DocumentBlockInfo(text, formatting));
        }
        public ApiLanguageEnum GetLanguage()
        {
            VerifyAccess();
            return _userSettings.Language;
        }

        public IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, Color tagColor, string tagText)
        {
            VerifyAccess();
            try {
                // A null result and any exception both yield null, so callers must handle a
                // missing highlight.
                var highlightRange = _para.GetHighlightRange(tagStartPosInDoc, tagEndPosInDoc, tagText);
                if (highlightRange != null) {
                    return new IA2Highlight(highlightRange, tagColor, tagText);
                }
                else {
                    return null;
                }
            }
            catch (Exception) {
                return null;
            }
        }

        public int GetStart()
        {
            VerifyAccess();
            return _para.IndexInParent;
        }

        public Task<string> GetTextAsync(CancellationToken ct)
        {
            VerifyAccess();
            return Task.FromResult(GetText());
        }

        Task<string> IDocumentRange.GetCurrentTextAsync() => GetTextAsync(CancellationToken.None);


        public Task<ITextOffsetMap> GetTextOffsetMapAsync(CancellationToken ct)
        {
            VerifyAccess();
            return Task.FromResult<ITextOffsetMap>(new TextOffsetMap(GetText()));
        }

        public bool NeedsCheck(bool revisionsChanged)
        {
            VerifyAccess();

            // Example: with snapshot "abc" and current text "abd" this returns true; it returns
            // false only when a non-null snapshot equals the cached text.
            return HasNotBeenChecked() || TextChangedSinceLastCheck();
        }

        public void SetCheckFailed()
        {
            VerifyAccess();
            // Forces the next NeedsCheck to return true.
            _lastCheckText = null;
        }

        public Task SetCheckingAsync(CancellationToken ct)
        {
            VerifyAccess();
            // The snapshot is the cached text, so it matches what GetTextAsync returns until the
            // cache is invalidated.
            string text = GetText();

            _lastCheckText = text;

            return Task.CompletedTask;
        }

        public void SetList(IDocumentList newList)
        {
            VerifyAccess();
        }

        #endregion

        #region Implementation

        public void InvalidateCache()
        {
            VerifyAccess();
            _cachedText = null;
        }

        private string GetText()
        {
            VerifyAccess();
            // Once filled, the cache is returned even if the paragraph has changed, until
            // InvalidateCache runs.
            string text = _cachedText ?? _para.Text;
            _cachedText = text;
            return text;
        }

        private bool HasNotBeenChecked()
        {
            return _lastCheckText == null;
        }

        private bool TextChangedSinceLastCheck()
        {
            // Ordinal string comparison; a null snapshot differs from any non-null text.
            return GetText() != _lastCheckText;
        }

        private void ThrowIfCanNotGetEndpoints()
        {
            if (!CanGetEndpoints)
                throw new NotSupportedException();
        }

        private void VerifyAccess()
        {
            // Throws when called off the automation thread, before the disposed check.
            AutomationThread.Current.VerifyAccess();
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void OnParaRangeDisposed(object sender, EventArgs e)
        {
            Dispose();
        }

        #endregion
    }
}
