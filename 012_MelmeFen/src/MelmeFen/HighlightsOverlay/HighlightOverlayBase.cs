/*
 * Ties one highlight overlay window to each document window. The constructor registers the
 * instance in a static map and starts asynchronous creation of the window. In Office this first
 * polls until the text editor is available, so the constructor can return before the window
 * exists. Callers use RunOnHighlightWindowCreated or HighlightWindowCreated to act once the window
 * exists; until then the hide, show and redraw members do nothing. Dispose stops any pending
 * creation, closes the window and removes the registration. Mouse events from the window are
 * raised again with the overlay as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using CalnoVex;
using MelmeFen.Highlights;
using MelmeFen.Office;
using MelmeFen.UserInteractions;
using MelmeFen.Utils;

namespace MelmeFen.HighlightsOverlay
{
	public abstract class HighlightOverlayBase : IDisposable
	{
		/// <summary>
		/// A second overlay for the same document window replaces the earlier entry, and disposing
		/// either overlay removes the entry.
		/// </summary>
		private static readonly Dictionary<IOverlaidWindow, HighlightOverlayBase> _Overlays = new Dictionary<IOverlaidWindow, HighlightOverlayBase>();

		private HighlightsOverlayWindowBase _highlightWindow;
		private bool _isDisposed;
		private bool _showTags = true;
		private readonly IOverlaidWindow _window;

		/// <summary>
		/// TryCreateOfOverlay runs synchronously until its first await. The map entry is therefore
		/// usually added while creation is still pending.
		/// </summary>
		protected HighlightOverlayBase(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator, HighlightTagCache viewModelTagCache, IUserInteractions interactions)
		{
			_window = window;
			TryCreateOfOverlay(highlightPositionCalculator, viewModelTagCache, interactions);
			_Overlays[window] = this;
		}

		public bool IsVisible => _highlightWindow?.Visibility == Visibility.Visible;

		public Window HighlightWindow => _highlightWindow;

		/// <summary>
		/// The value is kept even before the window exists; creation copies it onto the new window.
		/// </summary>
		public bool ShowTags
		{
			get => _showTags;
			set
			{
				if (_showTags != value)
				{
					_showTags = value;
					if (_highlightWindow != null)
						_highlightWindow.ShowTags = value;
				}
			}
		}

		public event EventHandler HighlightWindowCreated;
		public event EventHandler MouseLeftButtonDown;
		public event HandledEventHandler MouseLeftButtonUp;

		public static HighlightOverlayBase FromDocumentWindow(IOverlaidWindow documentWindow)
		{
			return _Overlays.TryGetValue(documentWindow, out var overlay)
				? overlay
				: null;
		}

		public void Hide()
		{
			if (_highlightWindow != null && _highlightWindow.Visibility != Visibility.Hidden)
				_highlightWindow.Visibility = Visibility.Hidden;
		}

		public void Create()
		{
		}

		/// <summary>
		/// If the window already exists, the action runs at once. Otherwise a handler that removes
		/// itself makes the action run only once. If the window is never created, the action never
		/// runs.
		/// </summary>
		public void RunOnHighlightWindowCreated(Action action)
		{
			if (HighlightWindow != null)
			{
				action();
				return;
			}

			void handler(object sender, EventArgs e)
			{
				HighlightWindowCreated -= handler;
				action();
			}

			HighlightWindowCreated += handler;
		}

		/// <summary>
		/// VerifyAccess demands the calling thread. No window is created if the document window has
		/// no handle.
		/// </summary>
		private async void TryCreateOfOverlay(IHighlightPositionCalculator highlightPositionCalculator, HighlightTagCache tagCache, IUserInteractions interactions)
		{
			TaskRunner.Instance.VerifyAccess();

			if (_window == null || _window.GetHwnd() == IntPtr.Zero)
			{
				return;
			}

			// Editor must be fully "activated" so that we can get TextEditor.Document
			if (PritenoConfig.IsOffice)
			{
				// Polls every 300 ms through the text task runner. An error is logged once, on the
				// 30th attempt (about 9 s), but polling continues until the editor is available or
				// the overlay is disposed.
				for (var attempts = 0; !_isDisposed && !await _window.TextTaskRunner.InvokeAsync(() => _window.TextEditor.IsAvailable);)
				{
					if (++attempts == 30)
						GlobalExceptionHandler.LogError(new Exception("Failed to find text editor"));
					await SynchronizationContextHelper.WithUIContext(Task.Delay(300));
				}
			}

			// Dispose may be called during the wait; this check stops creation afterwards.
			if (_isDisposed)
			{
				return;
			}

			_highlightWindow = CreateHighlightWindow(_window, highlightPositionCalculator, tagCache, interactions);
			_highlightWindow.ShowTags = ShowTags;
			_highlightWindow.MouseLeftButtonDownInEditor += OnMouseLeftButtonDown;
			_highlightWindow.MouseLeftButtonUpInEditor += OnMouseLeftButtonUp;
			_highlightWindow.Show();

			HighlightWindowCreated?.Invoke(this, EventArgs.Empty);

			if (PritenoConfig.IsWindowsApp)
			{
				// When opening other document addins, sometimes the window opens and the old addin highlights are not shown until you click in the ribbon or textbox
				_highlightWindow.ForceRedraw();
			}
		}

		public void ForceRedrawAndShow()
		{
			_highlightWindow?.Show();
			_highlightWindow?.ForceRedraw();
		}

		public void ForceRedraw()
		{
			_highlightWindow?.ForceRedraw();
		}

		public void ForceRedrawDebounced()
		{
			_highlightWindow?.ForceRedrawDebounced();
		}

		public void Dispose()
		{
			// The flag is set first so that a pending creation loop exits instead of building a
			// window after disposal.
			_isDisposed = true;

			_highlightWindow?.Close();
			_highlightWindow?.Dispose();
			_Overlays.Remove(_window);
		}

		public void MarkStrong(IOfficeRange range)
		{
			// Needs the highlight window to exist, because unlike Hide, UnHide and the redraw
			// methods it does not check for null.
			_highlightWindow.MarkStrong(range);
		}

		public void UnHide()
		{
			if (_highlightWindow != null && _highlightWindow.Visibility == Visibility.Hidden)
				_highlightWindow.Visibility = Visibility.Visible;
		}

		private void OnMouseLeftButtonDown(object sender, EventArgs e)
		{
			MouseLeftButtonDown?.Invoke(this, e);
		}

		private void OnMouseLeftButtonUp(object sender, HandledEventArgs e)
		{
			MouseLeftButtonUp?.Invoke(this, e);
		}

		private protected abstract HighlightsOverlayWindowBase CreateHighlightWindow(IOverlaidWindow window, IHighlightPositionCalculator highlightPositionCalculator,
			HighlightTagCache tagCache, IUserInteractions interactions);
	}
}
