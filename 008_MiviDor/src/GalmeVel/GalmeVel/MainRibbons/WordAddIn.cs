/*
 * Adapts the shared add-in base to Word by supplying the Word-specific pieces: the active
 * document, its window, a task-pane key, a selection wrapper and the document's full text. Task
 * panes and highlight overlays are looked up through _taskPaneManager by the key from
 * GetTaskPaneKey, so that key must stay consistent across GetAllText, CreateHighlightOverlay and
 * RemoveOrphanedTaskPanes. A timer tick polls the selection start, the end of its first paragraph
 * and the document's paragraph count. It stores them on the document's view model and calls
 * Application_WindowSelectionChange only when one of them differs from the stored values.
 */
namespace GalmeVel.MainRibbons
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Microsoft.Office.Interop.Word;
	using ManagedOffice;
	using BrideDor.ApplicationShared;
	using BrideDor.ViewModels;
	using MelmeFen;
	using MelmeFen.Configurations;
	using MelmeFen.HighlightsOverlay;
	using MelmeFen.TextPositionMaps;
	using MelmeFen.Utils;
	using MelmeFen.ViewModels;
	using MelmeFen.ViewModels.Interfaces;
	using Microsoft.Office.Tools;
	using MiviDor;
	using MiviDor.MainRibbons;

	public class WordAddIn : AddInBase<string>
	{
		/// <inheritdoc/>
		protected override bool CanScrollIntoView()
		{
			return true;
		}

		/// <inheritdoc/>
		protected override string GetTaskPaneKey(ManagedDocument doc)
		{
			return WordUtils.GetDocumentKey(doc);
		}

		/// <inheritdoc/>
		protected override IOverlaidWindow GetOfficeWindowForDocumentInternal()
		{
			ManagedDocument doc = GetActiveDoc();
			// The window is read through a delegate over the captured document rather than once
			// here; any exception while reading it yields null instead of propagating.
			return new WordNativeWindow(() =>
			{
				try
				{
					return doc.ActiveWindow;
				}
				catch (Exception)
				{
				}

				return null;
			}, WindowsApi.GetScalingFactorF());
		}

		/// <inheritdoc/>
		protected override ISelectionWrapper GetSelectionWrapper(
			ManagedDocument document,
			IProgress progress,
			HighlightOverlay highlighter,
			SelectionMode selMode,
			CancellationToken ct)
		{
			return new WordSelectionWrapper(document, LanguageFilter.NoFilter, ct, progress, highlighter, selMode);
		}

		/// <inheritdoc/>
		protected override ManagedDocument GetActiveDoc()
		{
			return ManagedDocument.FromApplication(Globals.ThisAddIn.Application);
		}

		/// <inheritdoc/>
		protected override string GetAllText(bool isCheckOnly, out string predominantLanguage)
		{
			using (var doc = GetActiveDoc())
			{
				if (doc != null)
				{
					// The overlay is fetched only when UseOverlay is set; otherwise the wrapper
					// receives null.
					HighlightOverlay highlighter = UseOverlay ? _taskPaneManager.HighlightsOverlayByDocument(GetTaskPaneKey(doc), doc) : null;
					SelectionMode selMode = doc.GetSelectionMode();

					// Uses CancellationToken.None and a DummyProgress, so the text is read with no
					// cancellation and no progress reporting.
					using (var selHandler = new WordSelectionWrapper(doc, LanguageFilter.NoFilter, CancellationToken.None, null, highlighter, selMode))
					using (ITextPositionMap map = selHandler.GetText(progress: new DummyProgress(), ct: CancellationToken.None, isCheckOnly: isCheckOnly))
					{
						string text = map.Text;
						predominantLanguage = map.PredominantLanguage;
						return text;
					}
				}
			}

			// With no active document, both the text and the language come back empty.
			predominantLanguage = "";
			return string.Empty;
		}

		/// <inheritdoc/>
		protected override ManagedObject GetTaskPaneParent(IOverlaidWindow window)
		{
			return window.Window;
		}

		/// <inheritdoc/>
		protected override ManagedWindow GetWindowFromDoc(ManagedDocument activeDoc)
		{
			return activeDoc?.ActiveWindow;
		}

		/// <inheritdoc/>
		protected override Selection GetSelection()
		{
			return Globals.ThisAddIn.Application.Selection;
		}

		/// <inheritdoc/>
		protected override void CreateHighlightOverlay()
		{
			// Wraps Application.ActiveDocument directly rather than going through GetActiveDoc;
			// the wrapper is disposed once the overlay has been created.
			using (var doc = new ManagedDocument(Globals.ThisAddIn.Application.ActiveDocument))
			{
				_taskPaneManager.HighlightsOverlayByDocument(GetTaskPaneKey(doc), doc)?.Create();
			}
		}

		/// <inheritdoc/>
		protected override void SelectionChangedTimer_Tick(object sender, EventArgs e)
		{
			if (!IsDocumentOpen)
			{
				return;
			}

			if (_summary2nWin != null)
			{
				// Every tick, a zero insert-after handle with no-move and no-size flags brings the
				// summary window to the top of the z-order without moving or resizing it.
				WindowsApi.SetWindowPos(_summary2nWin.Hwnd, 0, 0, 0, 0, 0, MelmeFen.Enumerations.Flags.SWP_NoMove | MelmeFen.Enumerations.Flags.SWP_NoSize);
			}

			// The lock guards _tmrBusy, so a tick arriving while another is still running returns
			// instead of re-entering; the flag is cleared in the finally block.
			lock (this._selectionChangedTimer)
			{
				if (this._tmrBusy)
				{
					return;
				}

				this._tmrBusy = true;
			}

			try
			{
				using (ManagedDocument activeDoc = ManagedDocument.FromApplication(Globals.ThisAddIn.Application))
				{
					if (activeDoc == null)
					{
						return;
					}

					AnalysisViewModel viewModel = this.GetAnalysisViewModel(activeDoc);
					if (viewModel == null)
					{
						return;
					}

					if (!viewModel.SelectionChangeTracking)
					{
						return;
					}

					using (ManagedWindow window = activeDoc.ActiveWindow)
					using (ManagedSelection sel = window.Selection)
					{
						// A value of -1 marks a missing selection, and the paragraph end keeps -1
						// in that case too.
						int curSelectionStart = sel?.Start ?? -1;

						int curSelectionParaEnd = -1;
						if (sel != null)
						{
							// Word collections are 1-based, so index 1 is the first paragraph
							// touched by the selection.
							using (ManagedParagraphs paras = sel.Paragraphs)
							using (ManagedParagraph firstPara = paras[1])
							{
								if (firstPara != null)
								{
									using (ManagedRange firstParaRange = firstPara.Range)
									{
										curSelectionParaEnd = firstParaRange.End;
									}
								}
							}
						}

						int lastSelectionStart = viewModel.SelectionPositionStart;
						int lastSelectionParaEnd = viewModel.SelectionPositionParaEnd;

						int curNumParas = -1;
						using (ManagedRange range = activeDoc.Content)
						using (ManagedParagraphs paras = range.Paragraphs)
						{
							curNumParas = paras.Count;
						}

						int lastNumParas = viewModel.NumberOfParagraphs;

						// For example, moving the cursor from 10 to 15 in the same paragraph
						// changes only the start, and pressing Enter changes the paragraph count;
						// either one triggers the update.
						if (curSelectionStart != lastSelectionStart || curSelectionParaEnd != lastSelectionParaEnd || curNumParas != lastNumParas)
						{
							viewModel.SelectionPositionStart = curSelectionStart;
							viewModel.SelectionPositionParaEnd = curSelectionParaEnd;
							viewModel.NumberOfParagraphs = curNumParas;

							this.Application_WindowSelectionChange(sel);
						}
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Cleared even after an early return or a swallowed exception, so later ticks are
				// never blocked.
				this._tmrBusy = false;
			}
		}

		/// <inheritdoc/>
		public WordAddIn(CustomTaskPaneCollection taskPanes)
			: base(taskPanes)
		{
		}

		/// <inheritdoc/>
		public override void RemoveOrphanedTaskPanes()
		{
			base.RemoveOrphanedTaskPanes();

			List<string> filteredDocIds = new List<string>();

			using (var documents = new ManagedDocuments(Globals.ThisAddIn.Application.Documents))
			{
				// Iterates the 1-based Documents collection and disposes each wrapper once its key
				// is taken.
				for (int i = 1; i <= documents.Count; i++)
				{
					ManagedDocument managedDoc = documents[i];
					string docId = GetTaskPaneKey(managedDoc);
					filteredDocIds.Add(docId);
					managedDoc.Dispose();
				}
			}

			// Task panes whose key matches no open document are removed.
			_taskPaneManager.RemoveTaskPanesWithoutDocument(filteredDocIds);
		}
	}
}
