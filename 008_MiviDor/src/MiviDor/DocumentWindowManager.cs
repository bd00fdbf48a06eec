using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using ManagedOffice;
using CalnoVex;
using BrideDor;
using System.Runtime.ExceptionServices;
using MelmeFen.Utils;
using Windows.Win32;
using System.Runtime.CompilerServices;

namespace MiviDor
{
	// Keep track of all the document windows in Word.
	internal partial class DocumentWindowManager : IDisposable
	{
		public static DocumentWindowManager Current { get; } = new DocumentWindowManager();
		public bool IsInitialized { get; private set; }

		public bool HasDocumentWindows => _byDocument.Count > 0;
		public event EventHandler WindowIsRealtimeOnChanged;
		public event EventHandler DocumentWindowsChanged;
		internal event EventHandler WindowActivate;
		internal event EventHandler WindowDeactivate;

		class ByDocumentCollection : KeyedCollectionEx<Document, DocumentWindow>
		{
			protected override Document GetKeyForItem(DocumentWindow item) => item.NativeDocument;
		}
		class ByWindowCollection : KeyedCollectionEx<Window, DocumentWindow>
		{
			protected override Window GetKeyForItem(DocumentWindow item) => item.NativeWindow;
		}

		private readonly ByDocumentCollection _byDocument = new();
		private readonly ByWindowCollection _byWindow = new();

		private DocumentWindowManager() { }

		[LogAndIgnoreException]
		public void Dispose()
		{
			// Close all connections to document windows, and therefore the connections between Word and PWA.
			// Allowing Word to close promptly fixes issue PWA-26812: when the realtime checker is running, Word takes a very long time to close.
			foreach (var docWin in _byWindow.ToArray())
				docWin.Dispose();
		}
		public DocumentWindow GetByDocument(Document document)
		{
			_byDocument.TryGetValue(document, out var result);
			return result;
		}
		public DocumentWindow GetByWindow(Window window)
		{
			_byWindow.TryGetValue(window, out var result);
			return result;
		}

		// The user may have multiple documents opened, in the same Word application process.
		public DocumentWindow ActiveDocumentWindow
		{
			get
			{
				if (_byWindow.Count > 0)
				{
					try
					{
						using var activeWindow = ManagedApplication.Current.ActiveWindow;
						if (activeWindow != null)
							return GetByWindow(activeWindow.ManagedObject);
					}
					catch { } // There can be an unpredictable intermittent COM error when the user is doing fiddly things, e.g. opening or closing documents repeatedly and switching Word windows.
				}
				return null;
			}
		}

		[LogAndIgnoreException]
		private void Application_NewDocument(Document Doc) => OnDocumentOpened(Doc, true);

		[LogAndIgnoreException]
		private void Application_DocumentOpen(Document Doc) => OnDocumentOpened(Doc, false);

		[LogAndIgnoreException]
		private void Application_DocumentChange()
		{
			CleanUpDocumentWindows(); // When closing a document, sometimes Word doesn't actually raise the DocumentBeforeClose event.

			using (var window = ManagedApplication.Current.ActiveWindow) // May be null, e.g. in Find and Replace dialog.
			using (var doc = window?.Document) // Can raise an exception in some circumstances: "System.Runtime.InteropServices.COMException: The application is using OLE and cannot perform the requested operation at this time.  Wait for the application to respond and try again."
			{
				if (doc != null)
					RegisterDocumentWindow(doc, window);
			}
		}

		[LogAndIgnoreException]
		private void Application_WindowActivate(Document Doc, Window Wn)
		{
			using var doc = new ManagedDocument(Doc);
			using var win = new ManagedWindow(Wn);
			var docWin = GetByWindow(Wn);
			if (docWin != null)
				docWin.OnActivated();
			else
				RegisterDocumentWindow(doc, win);

			UserDataHelper.BeginRefresh(); // PWA-19499: document Save took a very long time if Outlook was open at the same time (Outlook restores focus to Word after upload, triggering an expensive realtime check)
			WindowActivate?.Invoke(this, EventArgs.Empty);
		}

		[LogAndIgnoreException]
		private void Application_WindowDeactivate(Document Doc, Window Wn)
		{
			using (var doc = new ManagedDocument(Doc))
			using (var win = new ManagedWindow(Wn))
			{
				var docWin = GetByWindow(Wn);
				if (docWin != null)
					docWin.OnDeactivated();

				WindowDeactivate?.Invoke(this, EventArgs.Empty);
			}
		}

		[LogAndIgnoreException]
		void OnDocumentOpened(Document document, bool isNew)
		{
			ComHelper.TryRelease(document);

			UserDataHelper.BeginRefresh(); // poke the user data thread to rerun, in case this document is owned by the current user
		}

		[HandleProcessCorruptedStateExceptions] // These exceptions can occur when Word is closing, but we need to handle them so the add-in can be unloaded promptly. (PWA-31667: Word now takes ~6 seconds to close, mostly in MiviDor.DocumentWindowManager...Dispose.)
		bool RegisterDocumentWindow(ManagedDocument doc, ManagedWindow win)
		{
			if (doc == null || win == null) // PWA-9317
				return false;

			if (GetByDocument(doc.ManagedObject) != null)
				return false; // Never handle the same document more than once.

			try
			{
				var docWin = new DocumentWindow(doc, win);
				docWin.IsRealtimeOnChanged += DocumentWindow_IsRealtimeOnChanged;
				docWin.Disposed += DocumentWindow_Disposed;

				_byDocument.Add(docWin);
				_byWindow.Add(docWin);

				RaiseDocumentWindowsChanged();
				return true;
			}
			catch (AccessViolationException) { } // We really, really don't want the add-in to get into this low level state (which sometimes happens when Word is unloading this add-in), and we don't want to log this exception, because it's usually irrelevant
            catch (Exception ex) { CalnoVex.GlobalExceptionHandler.LogError(ex); }
			return false;
		}
		void UnregisterDocumentWindow(DocumentWindow docWin)
		{
			docWin.IsRealtimeOnChanged -= DocumentWindow_IsRealtimeOnChanged;
			docWin.Disposed -= DocumentWindow_Disposed;
			_byDocument.Remove(docWin);
			_byWindow.Remove(docWin);

			RaiseDocumentWindowsChanged();
		}

		void RaiseDocumentWindowsChanged()
		{
			DocumentWindowsChanged?.Invoke(this, EventArgs.Empty);
		}

		[LogAndIgnoreException]
		void DocumentWindow_IsRealtimeOnChanged(object sender, EventArgs e)
		{
			WindowIsRealtimeOnChanged?.Invoke(this, e);
		}
		[LogAndIgnoreException]
		void DocumentWindow_Disposed(object sender, EventArgs e)
		{
			UnregisterDocumentWindow((DocumentWindow)sender);
		}

		void CleanUpDocumentWindows() // remove any redundant windows (because Word doesn't always raise the WindowDeactivate event)
		{
			foreach (var item in _byWindow.Where(x => !x.IsWindowAlive).ToArray())
				item.Dispose();
		}
    }
}
