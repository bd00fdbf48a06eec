using AutomationCommon;
using GalaSoft.MvvmLight.Messaging;
using IA2Text;
using log4net;
using ManagedIAccessible2;
using ZallaFen.Settings;
using BrideDor.PritenoService;
using CalnoVex;
using MelmeFen.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using UIAText;
using UIAutomationClient;

namespace ZallaFen
{
    public class AttachedEditorManager : IDisposable
    {
        public AttachedEditorManager()
        {
            AutomationThread.Current.VerifyAccess();

            AttachedUIAEditors = new ReadOnlyCollection<AttachedUIAEditor>(_attachedUIAEditors);
            AttachedIA2Editors = new ReadOnlyCollection<AttachedIA2Editor>(_attachedIA2Editors);

            _settings = AppSettings.Instance;
            _blockedAppsManager = BlockedAppsManager.Instance;

            _focusModeManager = FocusModeManager.Current;
            _focusModeManager.PropertyChanged += FocusModeManager_PropertyChanged;

            _focusTracker = new FocusTracker();
            _focusTracker.FocusChanged += OnFocusChanged;

            _authService = AuthenticationService.Current;
            _authService.SignedIn += OnSignedIn;
            _authService.SignedOut += OnSignedOut;
        }

        public bool IsInitializing { get; }

        public AttachedEditorBase CachedActiveEditor =>
            (AttachedEditorBase)_attachedUIAEditors.FirstOrDefault(x => x.CachedHasFocus) ??
            _attachedIA2Editors.FirstOrDefault(x => x.CachedHasFocus) ??
            null;

        private class UIAEditorCollection : KeyedCollection<int[], AttachedUIAEditor>
        {
            public UIAEditorCollection() :
                base(UIAText.Utils.RuntimeIdComparer.Default)
            {
            }

            protected override int[] GetKeyForItem(AttachedUIAEditor item) =>
                item.EditorId;
        }

        private class IA2EditorCollection : KeyedCollection<int, AttachedIA2Editor>
        {
            protected override int GetKeyForItem(AttachedIA2Editor item) =>
                item.EditorId;
        }

        private readonly FocusTracker _focusTracker;
        private readonly AppSettings _settings;
        private readonly BlockedAppsManager _blockedAppsManager;
        private readonly AsyncLock _attachedEditorsLock = new AsyncLock();
        private readonly IA2EditorCollection _attachedIA2Editors = new IA2EditorCollection();
        private readonly UIAEditorCollection _attachedUIAEditors = new UIAEditorCollection();
        private readonly FocusModeManager _focusModeManager;
        private readonly AuthenticationService _authService;
        private DispatcherOperation _raiseActiveEditorChanged;

        internal FocusTracker FocusTracker => _focusTracker;

        internal bool IsPwaEnabled => _authService.IsSignedIn && !_focusModeManager.IsFocusModeOn;

        public void Dispose()
        {
            AutomationThread.Current.VerifyAccess();

            Messenger.Default.Unregister(this);

            _authService.SignedIn -= OnSignedIn;
            _authService.SignedOut -= OnSignedOut;

            _focusModeManager.PropertyChanged -= FocusModeManager_PropertyChanged;

            _focusTracker.FocusChanged -= OnFocusChanged;
            _focusTracker.Dispose();

            /*
             Do not await here intentionally as UI thread could be blocked waiting for another
             UI thread element to be disposed eg. Sidebar window that is being asynchronously closed.
             */

            DetachAllAsync();
        }

        internal Task BlockAsync(IAttachedEditor attachedEditor, TimeSpan? duration) =>
            BlockAsync(attachedEditor.EditorInfo.Process, duration);

        internal async Task BlockAsync(ProcessInfo process, TimeSpan? duration)
        {
            AutomationThread.Current.VerifyAccess();

            _blockedAppsManager.BlockApp(process, duration);

            using (await _attachedEditorsLock.LockAsync())
            {
                foreach (var editor in GetEditorsByProcess(process))
                {
                    try
                    {
                        editor.Dispose();
                    }
                    catch (Exception exc)
                    {
                        GlobalExceptionHandler.LogError(exc);
                    }
                }
            }
        }

        internal void VerifyPwaEnabled()
        {
            if (!_authService.IsSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }

            if (_focusModeManager.IsFocusModeOn)
            {
                throw new InvalidOperationException("Focus mode is enabled.");
            }
        }

        #region Attached Editors

        private IEnumerable<IAttachedEditor> GetEditorsByProcess(ProcessInfo process)
        {
            var editors = new List<IAttachedEditor>();

            editors.AddRange(_attachedUIAEditors);
            editors.AddRange(_attachedIA2Editors);

            foreach (var editor in editors)
            {
                if (ProcessHelper.AreSame(editor.EditorInfo.Process, process))
                {
                    yield return editor;
                }
            }
        }

        private void OnAttachedEditorActivated(object sender, EventArgs e)
        {
            AutomationThread.Current.VerifyAccess();

            var all = new List<AttachedEditorBase>(_attachedUIAEditors);
            all.AddRange(_attachedIA2Editors);

            foreach (var editor in all)
            {
                if (editor.CachedHasFocus && editor != sender)
                {
                    editor.OnFocusChanged(false);
                }
            }
        }

        private async void OnAttachedEditorDisposed(object sender, EventArgs e)
        {
            using (await _attachedEditorsLock.LockAsync())
            {
                if (sender is AttachedUIAEditor uiaEditor)
                {
                    _attachedUIAEditors.Remove(uiaEditor);
                }
                else if (sender is AttachedIA2Editor ia2Editor)
                {
                    _attachedIA2Editors.Remove(ia2Editor);
                }
            }
        }

        #endregion

        #region Focus

        private async void OnFocusChanged(object sender, FocusChangedEventArgs e)
        {
            try
            {
                AutomationThread.Current.VerifyAccess();

                if (e.FocusedElement is AccessibleText ia2Element)
                {
                    await OnFocusChangedIA2(ia2Element, e.Process);
                }
                else if (e.FocusedElement is AutomationElementInfo uiaElement)
                {
                    await OnFocusChangedUIA(uiaElement, e.Process);
                }

                await Dispatcher.Yield(DispatcherPriority.Send);

                DeferRaiseActiveEditorChanged();
            }
            catch (Exception exc)
            {
                GlobalExceptionHandler.LogError(exc);
            }
        }

        public event EventHandler ActiveEditorChanged;

        private void DeferRaiseActiveEditorChanged()
        {
            _raiseActiveEditorChanged?.Abort();
            _raiseActiveEditorChanged = TaskRunner.Instance.Dispatcher.BeginInvoke(new Action(RaiseActiveEditorChanged));
        }

        private void RaiseActiveEditorChanged()
        {
            ActiveEditorChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        private bool IsBlocked(EditorInfo editor) =>
            _blockedAppsManager.IsAppBlocked(editor.Process);

        private bool ShouldAutoStartRealtime(EditorInfo editor) =>
            IsPwaEnabled;

        private async Task DetachAllAsync(bool reattachActiveEditor = false)
        {
            await ThreadSwitcher.SwitchTo(AutomationThread.Current, DispatcherPriority.Send);
            using (await _attachedEditorsLock.LockAsync())
            {
                foreach (var editor in _attachedUIAEditors)
                {
                    await editor.DisposeAsync();
                }

                _attachedUIAEditors.Clear();

                foreach (var editor in _attachedIA2Editors)
                {
                    await editor.DisposeAsync();
                }

                _attachedIA2Editors.Clear();
            }

            FocusTracker.CheckFocus();
        }

        private void OnSignedIn(object sender, SignedInEventArgs e)
        {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            DetachAllAsync();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
        }

        private void OnSignedOut(object sender, EventArgs e)
        {
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
            DetachAllAsync();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
        }

        private async void FocusModeManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FocusModeManager.IsFocusModeOn))
            {
                await DetachAllAsync(!_focusModeManager.IsFocusModeOn);
            }
        }

        #region IA2

        private async Task<bool> AttachToAsync(Accessible2Info editor, IntPtr parentHwnd, EditorInfo editorInfo, bool startRealtime)
        {
            using (await _attachedEditorsLock.LockAsync())
            {
                if (IsAttached(editor))
                {
                    return false;
                }

                var attachedEditor = await AttachedIA2Editor.CreateAsync(editor, parentHwnd, editorInfo, _focusTracker, this);
                if (attachedEditor != null && attachedEditor.IsDisposed == false)
                {
                    attachedEditor.Activated += OnAttachedEditorActivated;
                    attachedEditor.Disposed += OnAttachedEditorDisposed;
                    _attachedIA2Editors.Add(attachedEditor);

                    if (startRealtime)
                    {
                        await attachedEditor.StartRealtimeAsync();
                    }
                    else
                    {
                        attachedEditor.OnFocusChanged();
                    }

                    return true;
                }

                return false;
            }
        }

        public ReadOnlyCollection<AttachedIA2Editor> AttachedIA2Editors { get; }

        private async Task OnFocusChangedIA2(AccessibleText acc, ProcessInfo process)
        {
            var attached = false;

            try
            {
                var focusedElement = new AccessibleTextInfo(acc);
                if (focusedElement.IsEditable)
                {
                    if (focusedElement.Framework == IA2Framework.LibreOffice)
                    {
                        attached = await CheckAndTryAttachToLibreOfficeAsync(focusedElement, process);
                    }
                    else if (focusedElement.Framework != IA2Framework.Unknown)
                    {
                        attached = await CheckAndTryAttachToAsync(focusedElement, process);
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                if (!attached)
                {
                    acc.Dispose();
                }
            }
        }

        private async Task<bool> CheckAndTryAttachToAsync(AccessibleTextInfo focusedElement, ProcessInfo process)
        {
            if (!IsAttached(focusedElement))
            {
                var uia = UIAHelper.CreateAutomation();
                var attached = false;

                try
                {
                    var parentWindow = GetParentWindow(focusedElement, process, uia);
                    if (parentWindow != null)
                    {
                        var parentWindowInfo = new AutomationElementInfo(parentWindow);
                        var editorInfo = EditorInfoHelper.GetEditorInfo(focusedElement, parentWindowInfo, process);

                        if (editorInfo != null && ShouldAttachTo(focusedElement, editorInfo))
                        {
                            if (IsBlocked(editorInfo))
                            {
                                return false;
                            }

                            var startRealtime = ShouldAutoStartRealtime(editorInfo);

                            attached = await AttachToAsync(focusedElement, parentWindowInfo.NativeWindowHandle, editorInfo, startRealtime);
                            return attached;
                        }
                    }
                }
                finally
                {
                    if (!attached)
                    {
                        uia.Dispose();
                    }
                }
            }

            return false;
        }

        private async Task<bool> CheckAndTryAttachToLibreOfficeAsync(AccessibleTextInfo focusedElement, ProcessInfo process)
        {
            Accessible2Info parentElement = null;

            if (focusedElement.Role == 0x041E)
            {
                var parentAcc = focusedElement.Accessible.Parent;
                if (parentAcc != null)
                {
                    var docElement = new Accessible2Info(parentAcc);
                    if (docElement.Role == 0x0F)
                    {
                        parentElement = docElement;
                    }
                }
            }

            if (parentElement != null && !IsAttached(parentElement))
            {
                var uia = UIAHelper.CreateAutomation();
                var attached = false;

                try
                {
                    var parentWindow = GetParentWindow(parentElement, process, uia);
                    if (parentWindow != null)
                    {
                        var parentWindowInfo = new AutomationElementInfo(parentWindow);
                        var editorInfo = EditorInfoHelper.GetEditorInfo(parentElement, parentWindowInfo, process);

                        if (editorInfo != null)
                        {
                            if (IsBlocked(editorInfo))
                            {
                                return false;
                            }

                            var startRealtime = ShouldAutoStartRealtime(editorInfo);
                            attached = await AttachToAsync(parentElement, parentWindowInfo.NativeWindowHandle, editorInfo, startRealtime);
                            return attached;
                        }
                    }
                }
                finally
                {
                    if (!attached)
                    {
                        uia.Dispose();
                    }
                }
            }

            return false;
        }

        private bool IsAttached(Accessible2Info editor)
        {
            var runtimeId = editor.UniqueID;
            return _attachedIA2Editors.Contains(runtimeId);
        }

        private static bool ContainsAny(string s, params string[] anyOf)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            foreach (var curr in anyOf)
            {
                if (s.IndexOf(curr, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ShouldAttachTo(AccessibleTextInfo editor, EditorInfo editorInfo)
        {
            if (editorInfo.Type == EditorType.Ordinary)
            {
                var id = editor.GetAttribute("id");

                if (editorInfo.App == EditorApp.Teams && editorInfo.HtmlEditorType == HtmlEditorType.Modern)
                {
                    if (editor.HasClass("SpreadsheetTaskName-input") || (editor.Location.Width * editor.Location.Height < IntegrationOptions.Default.MinElementArea))
                    {
                        return false;
                    }
                }
                else if (editorInfo.App == EditorApp.Teams && editorInfo.HtmlEditorType == HtmlEditorType.Native)
                {
                    if (editor.HasClass("ConversationTitle"))
                    {
                        return true;
                    }
                }
                else if (editorInfo.App == EditorApp.Notion)
                {
                    if (editor.IsTag("textarea") && !editor.HasClass("notranslate"))
                    {
                        return false;
                    }
                    else if (editor.HasClass("notranslate")) // Notion specific attribute to exclude things like formulas, which appear as a simple contenteditable=true element with no textarea inside
                    {
                        using (var parent = editor.Accessible.Parent)
                        {
                            if (parent != null && new Accessible2Info(parent).HasClass("notion-code-block"))
                            {
                                return false; // don't add icons to code blocks
                            }
                        }
                    }
                }
                else if (editorInfo.App == EditorApp.Slack)
                {
                    if (id == "date-date" || id == "composer-link-modal-url" || id == "global_keywords" || id == "composer_page__destination" ||
                        id == "recent_page__select" || id == "slack_connect_invite_select" || id == "spellcheck_languages")
                    {
                        return false;
                    }
                }
                else if (editorInfo.App == EditorApp.ClickUp)
                {
                    if (id == "search-panel-input" || id == "globalChannelSearch")
                    {
                        return false;
                    }
                }
                else if (editorInfo.App == EditorApp.TabNine)
                {
                    return false;
                }
                else if (editorInfo.App == EditorApp.Mail)
                {
                    switch (editor.Name)
                    {
                        case "To": // emails
                            return false;

                        case "Add a subject":
                            return true;
                    }
                }

                if (editorInfo.HtmlEditorType == HtmlEditorType.Native)
                {
                    return false;
                }

                if (ContainsAny(id, _IgnoredNames))
                {
                    return false;
                }
            }
            else if (editorInfo.Type == EditorType.Email)
            {
                return
                    editorInfo.App == EditorApp.Thunderbird &&
                    (editor.GetAttribute("id") == "msgSubject" ||
                    editor.Accessible.GetValue() == "about:blank?compose");
            }

            if (ContainsAny(editor.Name, _IgnoredNames))
            {
                return false;
            }

            return true;
        }

        private static IUIAutomationElement GetParentWindow(Accessible2Info editor, ProcessInfo process, IUIAutomation uia)
        {
            var cr = uia.CreateCacheRequest();
            cr.AddProperty(UIA_PropertyIds.UIA_IsControlElementPropertyId);
            cr.AddProperty(UIA_PropertyIds.UIA_NativeWindowHandlePropertyId);
            cr.AddProperty(UIA_PropertyIds.UIA_ClassNamePropertyId);

            var element = uia.ElementFromHandleBuildCache(editor.WindowHandle, cr);

            if (element.GetCachedPropertyValueOrDefault<bool>(UIA_PropertyIds.UIA_IsControlElementPropertyId))
            {
                if (element.GetOrDefault(e => e.CachedNativeWindowHandle) != IntPtr.Zero)
                {
                    return element;
                }
            }

            var visibleEmail = uia.CreateAndConditionFromArray(new[]
            {
                uia.CreatePropertyCondition(UIA_PropertyIds.UIA_IsControlElementPropertyId, true),
                uia.CreateNotCondition(uia.CreatePropertyCondition(UIA_PropertyIds.UIA_NativeWindowHandlePropertyId, 0))
            });

            var walker = uia.CreateTreeWalker(visibleEmail);
            var normalizedElement = walker.TryNormalizeElementBuildCache(element, cr);

            if (normalizedElement == null && process.Name.Equals("msteams", StringComparison.OrdinalIgnoreCase))
            {
                normalizedElement = element;
            }

            return normalizedElement;
        }

        #endregion

        #region UIA

        private async Task<bool> AttachToAsync(UIATextEditorInfo editor, bool startRealtime)
        {
            using (await _attachedEditorsLock.LockAsync())
            {
                if (IsAttached(editor.ElementInfo))
                {
                    return false;
                }

                AttachedUIAEditor attachedEditor = null;
                if (editor.TextPattern != null)
                {
                    attachedEditor = await AttachedUIAEditor.CreateAsync(editor, _focusTracker, this);
                }

                if (attachedEditor != null && attachedEditor.IsDisposed == false)
                {
                    attachedEditor.Activated += OnAttachedEditorActivated;
                    attachedEditor.Disposed += OnAttachedEditorDisposed;
                    _attachedUIAEditors.Add(attachedEditor);

                    if (startRealtime)
                    {
                        await attachedEditor.StartRealtimeAsync();
                    }
                    else
                    {
                        attachedEditor.OnFocusChanged();
                    }

                    return true;
                }

                return false;
            }
        }

        public ReadOnlyCollection<AttachedUIAEditor> AttachedUIAEditors { get; }

        private async Task OnFocusChangedUIA(AutomationElementInfo focusedElement, ProcessInfo process)
        {
            if (focusedElement.Element.IsAvailable())
            {
                var attached = false;
                var uia = UIAHelper.CreateAutomation();

                try
                {
                    attached = await CheckAndTryAttachToAsync(focusedElement, process, uia);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (!attached)
                    {
                        uia.Dispose();
                    }
                }
            }
        }

        private async Task<bool> CheckAndTryAttachToAsync(AutomationElementInfo focusedElement, ProcessInfo process, IUIAutomation6 uia)
        {
            if (!focusedElement.HasRuntimeId)
            {
                return false;
            }

            if (focusedElement.FrameworkId == "Chrome")
            {
                return false;
            }

            if (!IsAttached(focusedElement) && IsTextControl(focusedElement) && !focusedElement.IsPassword && !focusedElement.IsReadOnly)
            {
                if ((focusedElement.BoundingRectangle.Width * focusedElement.BoundingRectangle.Height) >= IntegrationOptions.Default.MinElementArea)
                {
                    var parentWindow = GetParentWindow(focusedElement.Element, uia);
                    if (parentWindow != null)
                    {
                        var parentWindowInfo = new AutomationElementInfo(parentWindow);
                        var editorInfo = EditorInfoHelper.GetEditorInfo(focusedElement, parentWindowInfo, process);

                        if (editorInfo != null && ShouldAttachTo(focusedElement, editorInfo))
                        {
                            if (IsBlocked(editorInfo))
                            {
                                return false;
                            }

                            var startRealtime = ShouldAutoStartRealtime(editorInfo);
                            var editor = new UIATextEditorInfo(uia, focusedElement, editorInfo, parentWindowInfo.NativeWindowHandle);
                            var attached = await AttachToAsync(editor, startRealtime);

                            return attached;
                        }
                    }
                }
            }

            return false;
        }

        private bool IsAttached(AutomationElementInfo editor) =>
            _attachedUIAEditors.Contains(editor.RuntimeId);

        private static bool ShouldAttachTo(AutomationElementInfo editor, EditorInfo editorInfo)
        {
            if (editorInfo.App == EditorApp.Outlook)
            {
                var shouldTry =
                    editorInfo.Type == EditorType.Header &&
                    editor.ControlType == UIA_ControlTypeIds.UIA_EditControlTypeId &&
                    (editor.Name == "Subject" || editor.Name == "Title");

                return shouldTry;
            }
            else
            {
                switch (editorInfo.Type)
                {
                    case EditorType.Header:
                    case EditorType.Subject:
                        {
                            return ShouldCheckElement(editor);
                        }

                    case EditorType.Text:
                    case EditorType.Spreadsheet:
                        {
                            return true;
                        }

                    case EditorType.Document:
                        {
                            switch (editorInfo.App)
                            {
                                case EditorApp.Word:
                                case EditorApp.Outlook:
                                    {
                                        return false;
                                    }

                                default:
                                    {
                                        return true;
                                    }
                            }
                        }

                    case EditorType.Web:
                    case EditorType.Product:
                        {
                            return true;
                        }

                    case EditorType.Custom:
                        {
                            return editorInfo.Process.Name == "devenv" && editor.AutomationId == "Commit comment";
                        }

                    default:
                        {
                            return false;
                        }
                }
            }

            bool ShouldCheckElement(AutomationElementInfo e) =>
                !ContainsAny(e.AutomationId, _IgnoredNames) && !ContainsAny(e.Name, _IgnoredNames);
        }

        private static readonly string[] _IgnoredNames = new string[]
        {
            "search",
            "email",
            "username",
            "find"
        };

        private static IUIAutomationElement GetParentWindow(IUIAutomationElement editor, IUIAutomation uia)
        {
            var hardwareWindow = uia.CreateAndConditionFromArray(new[]
            {
                uia.CreatePropertyCondition(UIA_PropertyIds.UIA_IsControlElementPropertyId, true),
                uia.CreatePropertyCondition(UIA_PropertyIds.UIA_ControlTypePropertyId, UIA_ControlTypeIds.UIA_WindowControlTypeId),
                uia.CreateNotCondition(uia.CreatePropertyCondition(UIA_PropertyIds.UIA_NativeWindowHandlePropertyId, 0))
            });

            var walker = uia.CreateTreeWalker(hardwareWindow);

            var cr = uia.CreateCacheRequest();
            cr.AddProperty(UIA_PropertyIds.UIA_NativeWindowHandlePropertyId);
            cr.AddProperty(UIA_PropertyIds.UIA_ClassNamePropertyId);

            return walker.TryNormalizeElementBuildCache(editor, cr);
        }

        private static bool IsTextControl(AutomationElementInfo element)
        {
            switch (element.ControlType)
            {
                case UIA_ControlTypeIds.UIA_EditControlTypeId:
                case UIA_ControlTypeIds.UIA_ImageControlTypeId:
                case UIA_ControlTypeIds.UIA_DataItemControlTypeId:
                case UIA_ControlTypeIds.UIA_DocumentControlTypeId:
                case UIA_ControlTypeIds.UIA_HeaderItemControlTypeId:
                {
                    return element.TextPattern != null;
                }

                default:
                {
                    return false;
                }
            }
        }

        #endregion
    }
}
