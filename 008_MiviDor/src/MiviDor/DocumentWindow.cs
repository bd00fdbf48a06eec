/*
 * Ties one Word document window to a WordAnalysisManager for as long as that window lives. The
 * constructor gets the VSTO object for the native document, hooks its save and shutdown events,
 * and may start realtime analysis. Host code passes activation and selection changes in through
 * the internal methods. When the document shuts down, Dispose releases the manager, then the
 * managed document and window wrappers, and raises Disposed. The manager's realtime start and stop
 * both surface as IsRealtimeOnChanged.
 */
using ManagedOffice;
using BrideDor.PritenoService;
using CalnoVex;
using MelmeFen.Realtime;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Word;
using Window = Microsoft.Office.Interop.Word.Window;
using BrideDor;

namespace MiviDor
{
  // Manages the WordAnalysisManager instance attached to a Word document window.
  internal partial class DocumentWindow : IDisposable
  {
    private readonly WordSaveHandler _saveHandler;
    public bool IsDisposed = false;

    public DocumentWindow(ManagedDocument document, ManagedWindow window)
    {
      _document = document ?? throw new ArgumentNullException(nameof(document));
      _window = window ?? throw new ArgumentNullException(nameof(window));

      NativeDocument = _document.ManagedObject;
      NativeWindow = _window.ManagedObject;


      _vstoDoc = Globals.Factory.GetVstoObject(NativeDocument);

      _saveHandler = new WordSaveHandler(_vstoDoc);
      _saveHandler.AfterSave += WordSaveHandler_AfterSave;

      _vstoDoc.Shutdown += ThisDocument_Shutdown;

      // CanDispose stays false while this object owns the wrappers. Dispose sets it back to true
      // just before disposing each one.
      _document.CanDispose = false;
      _window.CanDispose = false;

      AnalysisManager = new WordAnalysisManager(this, WordAddIn.Current.TaskPaneManager);
      AnalysisManager.RealtimeStarted += OnRealtimeStarted;
      AnalysisManager.RealtimeStopped += OnRealtimeStopped;

      // Realtime starts at creation only when the user is signed in and the setting is not false.
      if (PwaSettings.Instance.AutoStartRealtimeWord != false
        && AuthenticationService.Current.IsSignedIn)
      {
        AnalysisManager.StartRealtime();
      }
    }

    public ManagedDocument Document { get { return _document; } }
    public ManagedWindow Window { get { return _window; } }
    public WordAnalysisManager AnalysisManager { get; }
    public bool IsRealtimeOn => AnalysisManager.IsRealtimeOn;
    public bool IsWindowAlive
    {
      get
      {
        // Reading Active throws once the underlying Word window is gone, so any exception is taken
        // to mean the window is dead.
        try
        {
          _ = _window.Active;
          return true;
        }
        catch (Exception)
        {
          return false;
        }
      }
    }

    internal Document NativeDocument { get; }
    internal Window NativeWindow { get; }

    // Events.

    public event EventHandler IsRealtimeOnChanged;
    public event EventHandler Disposed;

    // Internal Methods.

    [LogAndIgnoreException]
    public void Dispose()
    {
      // Repeat calls return early, so the manager and wrappers are released only once.
      if (IsDisposed)
      {
        return;
      }

      try
      {
        AnalysisManager.Dispose();

        _document.CanDispose = true;
        _document.Dispose();

        _window.CanDispose = true;
        _window.Dispose();
      }
      finally
      {
        // This runs in finally, so the object counts as disposed and Disposed still fires even if
        // releasing the manager or a wrapper throws.
        IsDisposed = true;
        Disposed?.Invoke(this, EventArgs.Empty);
      }
    }

    internal void OnActivated()
    {
      if (IsDisposed)
      {
        return;
      }

      if (!DebugFeatureToggle.DontforceRdrawOnActivate)
      {
        AnalysisManager.ForceRedrawDebounced();       // let the visible annotations know they need to be redone visually if they also need to be.
      }
    }

    internal void OnDeactivated()
    {
      if (IsDisposed)
      {
        return;
      }


    }

    internal void OnSelectionChange(ManagedSelection sel)
    {
      AnalysisManager.NotifySelectionChange(sel);
    }

    [LogAndIgnoreException]
    private void WordSaveHandler_AfterSave(Document Doc)
    {
      AnalysisManager?.DocumentAfterSave();
    }

    [LogAndIgnoreException]
    private void ThisDocument_Shutdown(object sender, EventArgs e)
    {
      try
      {
        // The handler unhooks itself before disposing. Any failure other than
        // ArgumentNullException is logged, and disposal still goes ahead.
        _vstoDoc.Shutdown -= ThisDocument_Shutdown;
      }
      catch (ArgumentNullException)
      {
        // If the death of the Word instance invalidates the reference to the VSTO Shutdown event we can afford to ignore this error.        
      }
      catch(Exception ex)
      {
        GlobalExceptionHandler.LogError(ex);
      }

      Dispose();
    }

    [LogAndIgnoreException]
    private void OnRealtimeStarted(object sender, EventArgs e)
    {
      // Start and stop raise the same event, so listeners read IsRealtimeOn to learn the new
      // state.
      IsRealtimeOnChanged?.Invoke(this, EventArgs.Empty);
    }
    [LogAndIgnoreException]
    private void OnRealtimeStopped(object sender, EventArgs e)
    {
      IsRealtimeOnChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
