/*
 * Wraps a Word Document for the PWATextObjectModel document interface, exposing its collections,
 * revision settings, windows and ranges. Most children come back through Wrap, so each access
 * yields a fresh wrapper, or null, that the caller disposes, as the using blocks here do. Revision
 * and window members check OfficeVersion.IsOutlook first and turn COM failures into false or null.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;

namespace ManagedOffice
{
	public class ManagedDocument : ManagedObject, PWATextObjectModel.IDocument
	{
		public bool IsInitializedForSnippets 
		{
			// The flag is stored against the underlying Word Document, not this wrapper, through
			// DocumentAttachedProperties.
			get => DocumentAttachedProperties.IsInitializedForSnippets.GetValue(ManagedObject);
			set => DocumentAttachedProperties.IsInitializedForSnippets.SetValue(ManagedObject, value);	
		}
		
		public ManagedDocument(Document document, bool canDispose = true, string origin = "") : base(document, canDispose, origin)
		{
		}

		public Document ManagedObject => InnerObject as Document;

		public ManagedApplication Application => Wrap(ManagedObject.Application, x => new ManagedApplication(x, true, "doc"));

		public ManagedDocumentProperties BuiltInDocumentProperties
		{
			get
			{
				// The COM property is untyped; anything other than an Office DocumentProperties is
				// released here and reported as null.
				object properties = ManagedObject.BuiltInDocumentProperties;

				if (properties is Microsoft.Office.Core.DocumentProperties o)
					return new ManagedDocumentProperties(o);

				if (properties != null)
					Marshal.ReleaseComObject(properties);

				return null;
			}
		}

		public ManagedParagraphs Paragraphs => Wrap(ManagedObject.Paragraphs, x => new ManagedParagraphs(x, "doc"));

		public ManagedWords Words => Wrap(ManagedObject.Words, x => new ManagedWords(x));

		public string Path => ManagedObject.Path;

		public ManagedBookmarks Bookmarks => Wrap(ManagedObject.Bookmarks, x => new ManagedBookmarks(x));

		public string FullName => ManagedObject.FullName;

		public ManagedStyles Styles => Wrap(ManagedObject.Styles, x => new ManagedStyles(x));

		public ManagedFields Fields => Wrap(ManagedObject.Fields, x => new ManagedFields(x));

		public ManagedTables Tables => Wrap(ManagedObject.Tables, x => new ManagedTables(x));

		public ManagedInlineShapes InlineShapes => Wrap(ManagedObject.InlineShapes, x => new ManagedInlineShapes(x));

		public ManagedShapes Shapes => Wrap(ManagedObject.Shapes, x => new ManagedShapes(x));

		/// <summary>
		/// Builds the wrapper without Wrap, so a null Lists gives a wrapper around null rather than
		/// null.
		/// </summary>
		public ManagedLists Lists => new ManagedLists(ManagedObject.Lists);

		public bool TrackRevisions
		{
			get
			{
				// Under Outlook this returns false without touching COM; any failure of the read
				// also yields false.
				if (OfficeVersion.IsOutlook)
					return false;

				try
				{
					return ManagedObject.TrackRevisions;
				}
				catch 
				{
					return false;
				}
			}
			set
			{
				// Errors are swallowed, so an assignment Word rejects leaves the setting unchanged
				// and the caller is not told.
				try
				{
					ManagedObject.TrackRevisions = value;
				}
				catch
				{
					// ignore error
				}
			}
		}

		public bool ShowRevisions
		{
			get
			{
				if (OfficeVersion.IsOutlook)
					return false;

				try
				{
					return ManagedObject.ShowRevisions;
				}
				catch
				{
					return false;
				}
			}
			set
			{
				try
				{
					ManagedObject.ShowRevisions = value;
				}
				catch
				{
					// ignore error
				}
			}
		}

		public bool ShowInsertionsAndDeletionsInline
		{
			get
			{
				// True only when revisions are shown, a window exists and its view is not in
				// balloon mode; from 2013 on, the filter markup must also be all markup. The
				// nested usings dispose the window, view and filter wrappers.
				if (ShowRevisions)
				using (var window = ActiveWindow)
				if (window != null)
				using (var view = window.View)
				if (view.RevisionsMode != WdRevisionsMode.wdBalloonRevisions)
				{
					if (OfficeVersion.Is2013OrNewer)
					{
						using (var filter = view.RevisionsFilter)
							return filter.Markup == WdRevisionsMarkup.wdRevisionsMarkupAll;
					}
					else
						return true;
				}
				return false;
			}
		}

		public bool Saved => ManagedObject.Saved;

		public ManagedRange Content => Wrap(ManagedObject.Content, x => new ManagedRange(x, ""));

		public bool ReadOnly => ManagedObject.ReadOnly;

		public bool Final => ManagedObject.Final;

		public bool IsInAutosave
		{
			get
			{
				// Before 2013 this falls back to the WordBasic IsAutosaveEvent flag, disposing the
				// application and WordBasic wrappers afterwards.
				if (OfficeVersion.Is2013OrNewer)
					return ManagedObject.IsInAutosave;

				using (var app = Application)
				using (var wordBasic = app.WordBasic)
				return wordBasic.IsAutosaveEvent;
			}
		}

		public ManagedWindow ActiveWindow
		{
			get
			{
				if (OfficeVersion.IsOutlook)
					return null;

				Window window = null;

				// Only COMException is caught and turned into null; other exceptions propagate.
				try
				{
					window = ManagedObject.ActiveWindow;
				}
				catch (COMException)
				{
					// catch but ignore
				}

				if (window != null)
					return new ManagedWindow(window, "doc");

				return null;
			}
		}

		public ManagedWindow ActiveWindowOutlook
		{
			get
			{
				// Valid only under Outlook. The search for the window whose Active is true is left
				// to FindAndDisposeNonMatches.
				if (!OfficeVersion.IsOutlook)
					throw new InvalidOperationException();

				using (var windows = Windows)
				if (windows != null)
					return windows.FindAndDisposeNonMatches(x => x.Active);

				return null;
			}
		}

		public ManagedWindows Windows => Wrap(ManagedObject.Windows, x => new ManagedWindows(x));
		public ManagedRange Range() => Wrap(ManagedObject.Range(), x => new ManagedRange(x, ""));
		/// <summary>
		/// Unlike Range(), this constructs the wrapper directly, with no null check on the COM
		/// result.
		/// </summary>
		public ManagedRange Range(int start, int end) => new ManagedRange(ManagedObject.Range(start, end), "");

		PWATextObjectModel.IApplication PWATextObjectModel.IDocument.Application => Application;

		/// <summary>
		/// The caret range is not available through this wrapper; callers using the interface get
		/// NotSupportedException.
		/// </summary>
		PWATextObjectModel.IRange PWATextObjectModel.IDocument.CaretRange => throw new NotSupportedException();
	}
}
