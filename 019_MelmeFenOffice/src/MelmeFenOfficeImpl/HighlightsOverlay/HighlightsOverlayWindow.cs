using System;
using System.Windows;
using log4net;
using ManagedOffice;
using MelmeFen.Utils;
using MelmeFen.UserInteractions;


namespace MelmeFen.HighlightsOverlay
{
	internal class HighlightsOverlayWindow : HighlightsOverlayWindowBase
	{
		private readonly int _scrollDebouncerInterval;

		private NativeWindowListener _parentNativeWindowListener;
		private TextEditorListener _textareaNativeWindowListener;
		private NativeWindowListener _vScrollNativeWindowListener;
		private NativeWindowListener _hScrollNativeWindowListener;

		private ITextEditor _attachedTextArea;
		private IntPtr _attachedTextAreaVScroll;
		private IntPtr _attachedTextAreaHScroll;

		private int? _lastTextEditorPaintTimestamp;

		public event EventHandler EditorLostFocus;

		public HighlightsOverlayWindow(BaseNativeWindow window, IHighlightPositionCalculator highlightPositionCalculator,
			HighlightTagCache tagCache, IUserInteractions interactions)
			: base(window, highlightPositionCalculator, tagCache, interactions)
		{
			_scrollDebouncerInterval = DetermineScrollDuration();
		}

		protected override void SubscribeToParentEvents()
		{
			_parentNativeWindowListener = CreateListener(Window.GetHwnd());
			_parentNativeWindowListener.PositionChanged += HandlePositionChanged;
			_parentNativeWindowListener.KillFocus += HandleKillFocus;

			_attachedTextArea = Window.TextEditor;

			_attachedTextAreaVScroll = ((BaseNativeWindow)Window).GetVScrollHwnd();
			_attachedTextAreaHScroll = ((BaseNativeWindow)Window).GetHScrollHwnd();

			SubscribeToTextAreaEvents();
		}

		private void SubscribeToTextAreaEvents()
		{
			_textareaNativeWindowListener = new TextEditorListener(((WordEditor)Window.TextEditor).Hwnd);
			_textareaNativeWindowListener.PositionChanged += HandlePositionChanged;
			_textareaNativeWindowListener.KillFocus += HandleKillFocus;
			_textareaNativeWindowListener.SetFocus += HandleSetFocus;
			_textareaNativeWindowListener.MouseLeftButtonDown += HandleMouseLeftButtonDown;
			_textareaNativeWindowListener.MouseLeftButtonUp += HandleMouseLeftButtonUp;
			if (!OfficeVersion.Is2013OrNewer) //Only Word 2010 fires off this event... Outlook and Powerpoint do not
			{
				_textareaNativeWindowListener.Paint += HandleTextEditorPaint;
			}

			var vScroll = ((BaseNativeWindow)Window).GetVScrollHwnd();
			if (vScroll != IntPtr.Zero)
			{
				_vScrollNativeWindowListener = CreateListener(vScroll);
				_vScrollNativeWindowListener.ControlScrolled += HandleScroll;
				_vScrollNativeWindowListener.KillFocus += HandleKillFocus;
			}

			var hScroll = ((BaseNativeWindow)Window).GetHScrollHwnd();
			if (hScroll != IntPtr.Zero)
			{
				_hScrollNativeWindowListener = CreateListener(hScroll);
				_hScrollNativeWindowListener.ControlScrolled += HandleScroll;
				_hScrollNativeWindowListener.KillFocus += HandleKillFocus;
			}
		}

		protected override void UnsubscribeToParentEvents()
		{
			_parentNativeWindowListener.PositionChanged -= HandlePositionChanged;
			_parentNativeWindowListener.KillFocus -= HandleKillFocus;
			_parentNativeWindowListener.Dispose();
			_parentNativeWindowListener = null;

			UnsubscribeToTextAreaEvents();

			_attachedTextArea = null;
			_attachedTextAreaVScroll = IntPtr.Zero;
			_attachedTextAreaHScroll = IntPtr.Zero;
		}

		private void UnsubscribeToTextAreaEvents()
		{
			if (_textareaNativeWindowListener != null)
			{
				_textareaNativeWindowListener.PositionChanged -= HandlePositionChanged;
				_textareaNativeWindowListener.KillFocus -= HandleKillFocus;
				_textareaNativeWindowListener.SetFocus -= HandleSetFocus;
				_textareaNativeWindowListener.MouseLeftButtonDown -= HandleMouseLeftButtonDown;
				_textareaNativeWindowListener.MouseLeftButtonUp -= HandleMouseLeftButtonUp;
				_textareaNativeWindowListener.Paint -= HandleTextEditorPaint;
				_textareaNativeWindowListener.Dispose();
				_textareaNativeWindowListener = null;
			}

			if (_hScrollNativeWindowListener != null)
			{
				_hScrollNativeWindowListener.ControlScrolled -= HandleScroll;
				_hScrollNativeWindowListener.KillFocus -= HandleKillFocus;
				_hScrollNativeWindowListener.Dispose();
				_hScrollNativeWindowListener = null;
			}

			if (_vScrollNativeWindowListener != null)
			{
				_vScrollNativeWindowListener.ControlScrolled -= HandleScroll;
				_vScrollNativeWindowListener.KillFocus -= HandleKillFocus;
				_vScrollNativeWindowListener.Dispose();
				_vScrollNativeWindowListener = null;
			}
		}

		private NativeWindowListener CreateListener(IntPtr getHwnd)
		{
			return new NativeWindowListener(getHwnd);
		}

		protected override void SetOverlayPositionCore()
		{
			EnsureUsingCorrectTextArea();
			Window.SetOverlayPosition(Handle);
		}

		protected override void EnsureUsingCorrectTextArea()
		{
			if (Window.HavePointersChanged())
			{
				UnsubscribeToTextAreaEvents();
				SubscribeToTextAreaEvents();
			}
		}

		private void HandleSetFocus(object sender, EventArgs e)
		{
		}

		private void HandleKillFocus(object sender, EventArgs e)
		{
			Interactions.NotifyEditorLostFocus();
			EditorLostFocus?.Invoke(this, EventArgs.Empty);
		}

		private void HandlePositionChanged(object sender, PositionChangedEventArgs e)
		{
			// Changes are processed right away for features such as resizing and maximizing the window.
			HandleScroll(null, true);
		}

		private void HandleScroll(object sender, bool positionChanged)
		{
			if (!positionChanged)
			{
				// Handle Word 2010 window resize - we get the `HandleScroll` event from `HScroll`
				// (or `VScroll`), but what was sent was *not* a scroll event; this verifies if the
				// `TextEditor` had a paint event "recently" - meaning there was some resize of the
				// window and/or opening or closing the ribbon.
				// There is no other reasonable way to check for the "changed position" event.
				if (_lastTextEditorPaintTimestamp != null)
				{
					const int recentThrenchold = 100; // In milliseconds
					int timeSincePaint = Environment.TickCount - _lastTextEditorPaintTimestamp ?? 0;
					if (timeSincePaint < recentThrenchold)
					{
						positionChanged = true;
					}

					_lastTextEditorPaintTimestamp = null;
				}
			}

			if (positionChanged)
			{
				Element.Visibility = Visibility.Hidden;
				Element.SetVisibleOnRedraw = true;

				if (ManagedWindow.ScrollingIntoView)
				{
					// Scrolling is very CPU intensive and performing a re-calculation every time the scroll position changes has a very big performance impact on Word.
					// For that reason we add a debouncer so that the re-calculation takes place only when the user stops scrolling.
					// If the user keeps scrolling for more than the `_scrollDebouncerInterval` time we arbitratily recalculate the overlay position
					// to update at least part of the visible highlights (the parts that were scrolled into view).

					// When using the Scroll Into View feature of the app the re-calculation doesn't go through the debouncer because the behavior is exactly the
					// same as when no debouncer is used (the re-calculation takes place only when the scrolling finishes).
					SetOverlayPosition();
					Element.ForceRedraw(base.ActualHeight, true);
				}
				else
				{
					Element.DebouncedScrollRedrawPending = true;
					ScrollDebouncer.Debounce(_scrollDebouncerInterval, s =>
					{
						TaskRunner.Instance.BeginInvoke(() =>
						{
							SetOverlayPosition();
							Element.DebouncedScrollRedrawPending = false;
							Element.ForceRedraw(base.ActualHeight, true);
						}, false);
					}, null);
				}

				//Needed just in Word. It causes the task-bar of the Add-in to go away when opening Full-Screen Mode.
				//The opposite of Outlook, where it interferes with the alignment
				if (PritenoConfig.IsWord)
				{
					((BaseNativeWindow)Window).RaiseViewChanged();
				}
			}
		}

		private void HandleTextEditorPaint(object sender, EventArgs e)
		{
			_lastTextEditorPaintTimestamp = Environment.TickCount;
		}

		private static int DetermineScrollDuration()
		{
			// Word 2013 and later use an animation to smoothly scroll the content, wheread
			// other support almost instant scroll.
			// To achiev correct scrolling, we need to continuosly update the position of the highlight overlay,
			// but this is quite CPU expensive. Furthermore, the search space is limited by the amout of change in the document
			// during selected duration. I.e. if the docuemnt has a spacing of 1px and the animation will last for 250ms edts edts.
			// How much space change?
			// For each Y, even with 100Hz screeens we have 10ms.
			// 250ms[dur] / 10ms[y interval] = 25
			// 25ms[iter] * 3ms[Y comput] = 75ms comput. time => 30% CPU
			// 250ms[dur] * 25[iter] / 16,7ms[60Hz interval] = 375 calcuations per 250ms.
			// 375 calcuations per 250ms @ 10ms computaiton time = 25% CPU.


			if (OfficeVersion.Is2013OrNewer && SystemParameters.ClientAreaAnimation)
			{
				return 250; // Usual value of Word.
			}
			return 50; // Something very subjectively.
		}
	}
}
