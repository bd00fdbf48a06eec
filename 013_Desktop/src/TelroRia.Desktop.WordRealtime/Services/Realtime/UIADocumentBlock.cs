/*
 * Wraps one UI Automation text range as a checkable document block, caching both its text and its
 * style id. The check snapshot holds text and style together: SetCheckingAsync records both and
 * SetCheckFailed clears both. NeedsCheck asks for a check when there is no snapshot or when either
 * cached value differs from it. Formatting is derived from the style recorded at the last check,
 * mapping heading-like styles to a Heading span and list styles to a ListItem span. Members
 * require the automation thread and a block that is not disposed, and the block and its range
 * dispose each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutomationCommon;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.WordHighlights;

namespace MelmeFen.Realtime
{
    internal class UIADocumentBlock : IDocumentBlock, IUIADocumentBlock
	{
		#region Fields

		private readonly UIAText.UIARange _paraRange;
		private readonly IUserSettings _userSettings;
		private string _lastCheckText;// USE WITH CARE
		/// <summary>
		/// Style captured together with _lastCheckText; GetFormatting reads this rather than the
		/// current style.
		/// </summary>
		private UIAText.AutomationStyleId? _lastCheckStyle;
		private string _cachedText;
		/// <summary>
		/// Cleared together with _cachedText by InvalidateCache.
		/// </summary>
		private UIAText.AutomationStyleId? _cachedStyle;

		#endregion

		#region Constructors

		public UIADocumentBlock(UIAText.UIARange paraRange, IUserSettings userSettings)
		{
			_paraRange = paraRange;
			_userSettings = userSettings;
			_paraRange.Disposed += OnParaRangeDisposed;
		}

		#endregion

		#region IDocumentRange Members

		public bool IsDisposed { get; private set; }

		public UIAText.UIARange Range
		{
			get
			{
				VerifyAccess();
				return _paraRange;
			}
		}
		public IDocumentList List
		{
			get
			{
				VerifyAccess();
				return null;
			}
		}
		public bool CanGetEndpoints
		{
			get
			{
				VerifyAccess();
				// Depends on the hosting application, so GetEndpoints works only where this
				// reports true.
				return _paraRange.Application.CanGetDistanceBetweenRangeEndpoints;
			}
		}
		public bool IsEmpty
		{
			get
			{
				VerifyAccess();
				// Judged on the cached text, so it reflects the range as of the last cache fill.
				return StringEx.IsNullOrWhiteSpaceEx(GetText());
			}
		}

		public event EventHandler Disposed;

		public Task<bool> ChangedSinceLastCheckAsync(CancellationToken ct)
		{
			VerifyAccess();
			return Task.FromResult(TextChangedSinceLastCheck());
		}

		public void Dispose()
		{
			if (!IsDisposed)
			{
				_paraRange.Dispose();
				IsDisposed = true;

				Disposed?.Invoke(this, EventArgs.Empty);
			}
		}

		public void GetEndpoints(out int start, out int end)
		{
			VerifyAccess();
			ThrowIfCanNotGetEndpoints();
			start = _paraRange.Start;
			end = _paraRange.End;
		}

		public int CompareStart(IDocumentRange targetRange)
		{
			VerifyAccess();
			// The target must implement IUIADocumentBlock, or the cast throws.
			var t = (IUIADocumentBlock)targetRange;
			return Range.CompareStart(t.Range, true);
		}
        #endregion

        #region IComparable<IDocumentBlock> Implementation

        public int CompareTo(IDocumentBlock other)
		{
			if (other == null) return 1;
			return CompareStart(other);
		}

		#endregion

		public bool NeverChecked { get { return HasNotBeenChecked(); } }

		public int LastCheckLength { get { return _lastCheckText?.Length ?? 0; } }

		#region IDocumentBlock Members
		#region Interface Implementation

		public ApiTextFormatting[] GetFormatting(int length) {
			VerifyAccess();
			// Uses the snapshot style so that formatting matches the text sent at the last check;
			// before any check it is null, and no formatting is returned.
			var style = _lastCheckStyle;
			// Special "no formatting" style types
			if (style == null || style == UIAText.AutomationStyleId.Normal)
				return Array.Empty<ApiTextFormatting>();

			var formats = new List<ApiTextFormatting>();
			// Example: Heading3 or Title gives one Heading span from 0 to length, NumberedList
			// gives one ListItem span, and any other non-normal style gives an empty array.
			if (style >= UIAText.AutomationStyleId.Heading1 && style <= UIAText.AutomationStyleId.Heading9
					|| style == UIAText.AutomationStyleId.Title
					|| style == UIAText.AutomationStyleId.Subtitle) {

				formats.Add(new ApiTextFormatting { Start = 0, End = length, FormattingType=ApiTextFormatting.FormattingTypeEnum.Heading });
			} else if (style == UIAText.AutomationStyleId.BulletedList
					|| style == UIAText.AutomationStyleId.NumberedList) {
				formats.Add(new ApiTextFormatting { Start = 0, End = length, FormattingType=ApiTextFormatting.FormattingTypeEnum.ListItem });
			}
			return formats.ToArray();
		}

		public Task<DocumentBlockInfo> GetInfoAsync(CancellationToken ct)
		{
			VerifyAccess();
			string text = GetText();
			var formatting = GetFormatting(text.Length);
			return Task.FromResult(new DocumentBlockInfo(text, formatting));
		}

		public MelmeFen.Realtime.ApiClasses.ApiLanguageEnum GetLanguage()
		{
			VerifyAccess();
			return _userSettings.Language;
		}

		public IOfficeRange GetRange(int tagStartPosInDoc, int tagEndPosInDoc, Color tagColor, string tagText)
		{
			VerifyAccess();
			try {
				var highlightRange = _paraRange.GetHighlightRange(tagStartPosInDoc, tagEndPosInDoc, tagText);
				if (highlightRange != null) {
					return new UIAHighlight(highlightRange, tagColor, tagText);
				} else {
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
			return _paraRange.Start;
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
			// Example: text unchanged but the style changed from Heading1 to Normal after an
			// InvalidateCache still returns true.
			return HasNotBeenChecked()
					|| TextChangedSinceLastCheck()
					|| StyleChangedSinceLastCheck();
		}

		public void SetCheckFailed()
		{
			VerifyAccess();
			_lastCheckText = null;
			_lastCheckStyle = null;

		}

		public Task SetCheckingAsync(CancellationToken ct)
		{
			VerifyAccess();
			string text = GetText();

			_lastCheckText = text;
			var style = GetStyle();
			_lastCheckStyle = style;
			return Task.CompletedTask;
		}

		public void SetList(IDocumentList newList)
		{
			VerifyAccess();
		}

		#endregion

		public void InvalidateCache()
		{
			VerifyAccess();
			_cachedText = null;
			_cachedStyle = null;
		}

		#endregion
		#region Implementation

		private string GetText() {
			VerifyAccess();
			string text = _cachedText ?? _paraRange.Text;
			_cachedText = text;
			return text;
		}

		private UIAText.AutomationStyleId GetStyle() {
			VerifyAccess();
			// A range that reports no style id is treated as Normal, and that value is cached just
			// like the text.
			var result = _cachedStyle ?? _paraRange.StyleId ?? UIAText.AutomationStyleId.Normal;
			_cachedStyle = result;
			return result;
		}

		private bool HasNotBeenChecked()
		{
			return _lastCheckText == null;
		}

		private bool TextChangedSinceLastCheck()
		{
			return GetText() != _lastCheckText;
		}

		private bool StyleChangedSinceLastCheck() {
			var styleId = GetStyle();
			// Before any check the snapshot is null, so this returns true.
			return styleId != _lastCheckStyle;
		}

		private void ThrowIfCanNotGetEndpoints()
		{
			if (!CanGetEndpoints)
				throw new NotSupportedException();
		}

		private void VerifyAccess()
		{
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
