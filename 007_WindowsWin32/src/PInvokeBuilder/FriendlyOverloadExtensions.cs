namespace Windows.Win32;

using global::System;
using global::System.CodeDom.Compiler;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Drawing;
using global::System.Runtime.CompilerServices;
using Windows.Win32.System.Com;
using Windows.Win32.System.Com.StructuredStorage;
using Windows.Win32.System.Ole;
using Windows.Win32.Web.MsHtml;

using Foundation;
using Media;
using Media.Audio;
using Windows.Win32.System.SystemServices;
using UI.WindowsAndMessaging;
using FILETIME = global::System.Runtime.InteropServices.ComTypes.FILETIME;
using Marshal = global::System.Runtime.InteropServices.Marshal;
using SafeHandle = global::System.Runtime.InteropServices.SafeHandle;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
public static class FriendlyOverloadExtensions
{
    #region System.Com
    public static unsafe HRESULT QueryService(this Windows.Win32.System.Com.IServiceProvider @this, in Guid guidService, in Guid riid, out void* ppvObject)
    {
        fixed (void** local_ppvObject = &ppvObject)
        fixed (Guid* local_riid = &riid)
        fixed (Guid* local_guidService = &guidService)
            return @this.QueryService(local_guidService, local_riid, local_ppvObject);
    }

    public static unsafe T? QueryService<T>(this Windows.Win32.System.Com.IServiceProvider @this, Guid service)
    {
        if (@this.QueryService(service, typeof(T).GUID, out void* result) == HRESULT.S_OK)
        {
            var ptr = new IntPtr(result);
            try
            {
                return (T?)Marshal.GetObjectForIUnknown(ptr);
            }
            finally
            {
                Marshal.Release(ptr);
            }
        }

        return default;
    }
    #endregion

    #region Media.Audio
    public static unsafe uint HandleInComingCall(this IMessageFilter @this, uint dwCallType, HTASK htaskCaller, uint dwTickCount, INTERFACEINFO? lpInterfaceInfo)
    {
        INTERFACEINFO lpInterfaceInfoLocal = lpInterfaceInfo ?? default(INTERFACEINFO);
        return @this.HandleInComingCall(
            dwCallType,
            htaskCaller,
            dwTickCount,
            lpInterfaceInfo.HasValue ? ref lpInterfaceInfoLocal : ref Unsafe.AsRef<INTERFACEINFO>(null));
    }
    #endregion

    #region System.Ole
    public static unsafe void GetWindow(this IOleWindow @this, out HWND phwnd)
    {
        fixed (HWND* local_phwnd = &phwnd)
            @this.GetWindow(local_phwnd);
    }

    public static unsafe void GetWindow(this IOleInPlaceUIWindow @this, out HWND phwnd)
    {
        fixed (HWND* local_phwnd = &phwnd)
            @this.GetWindow(local_phwnd);
    }

    public static unsafe void GetBorder(this IOleInPlaceUIWindow @this, out RECT lprectBorder)
    {
        fixed (RECT* local_lprectBorder = &lprectBorder)
            @this.GetBorder(local_lprectBorder);
    }

    public static unsafe void RequestBorderSpace(this IOleInPlaceUIWindow @this, in RECT pborderwidths)
    {
        fixed (RECT* local_pborderwidths = &pborderwidths)
            @this.RequestBorderSpace(local_pborderwidths);
    }

    public static unsafe void SetBorderSpace(this IOleInPlaceUIWindow @this, in RECT pborderwidths)
    {
        fixed (RECT* local_pborderwidths = &pborderwidths)
            @this.SetBorderSpace(local_pborderwidths);
    }

    public static unsafe void SetActiveObject(this IOleInPlaceUIWindow @this, IOleInPlaceActiveObject pActiveObject, string pszObjName)
    {
        fixed (char* local_pszObjName = pszObjName)
            @this.SetActiveObject(pActiveObject, (PCWSTR)local_pszObjName);
    }

    public static unsafe void GetWindow(this IOleInPlaceActiveObject @this, out HWND phwnd)
    {
        fixed (HWND* local_phwnd = &phwnd)
            @this.GetWindow(local_phwnd);
    }

    public static unsafe void ResizeBorder(this IOleInPlaceActiveObject @this, in RECT prcBorder, IOleInPlaceUIWindow pUIWindow, BOOL fFrameWindow)
    {
        fixed (RECT* local_prcBorder = &prcBorder)
            @this.ResizeBorder(local_prcBorder, pUIWindow, fFrameWindow);
    }

    public static unsafe void QueryStatus(this IOleCommandTarget @this, in Guid pguidCmdGroup, uint cCmds, ref OLECMD prgCmds, ref OLECMDTEXT pCmdText)
    {
        fixed (OLECMDTEXT* local_pCmdText = &pCmdText)
        fixed (OLECMD* local_prgCmds = &prgCmds)
        fixed (Guid* local_pguidCmdGroup = &pguidCmdGroup)
            @this.QueryStatus(local_pguidCmdGroup, cCmds, local_prgCmds, local_pCmdText);
    }

    public static unsafe void Exec(this IOleCommandTarget @this, in Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, in object? pvaIn, ref object? pvaOut)
    {
        fixed (Guid* local_pguidCmdGroup = &pguidCmdGroup)
            @this.Exec(local_pguidCmdGroup, nCmdID, nCmdexecopt, in pvaIn, ref pvaOut);
    }

    public static unsafe void GetWindow(this IOleInPlaceFrame @this, out HWND phwnd)
    {
        fixed (HWND* local_phwnd = &phwnd)
            @this.GetWindow(local_phwnd);
    }

    public static unsafe void GetBorder(this IOleInPlaceFrame @this, out RECT lprectBorder)
    {
        fixed (RECT* local_lprectBorder = &lprectBorder)
            @this.GetBorder(local_lprectBorder);
    }

    public static unsafe void RequestBorderSpace(this IOleInPlaceFrame @this, in RECT pborderwidths)
    {
        fixed (RECT* local_pborderwidths = &pborderwidths)
            @this.RequestBorderSpace(local_pborderwidths);
    }

    public static unsafe void SetBorderSpace(this IOleInPlaceFrame @this, in RECT pborderwidths)
    {
        fixed (RECT* local_pborderwidths = &pborderwidths)
            @this.SetBorderSpace(local_pborderwidths);
    }

    public static unsafe void SetActiveObject(this IOleInPlaceFrame @this, IOleInPlaceActiveObject? pActiveObject, string? pszObjName)
    {
        fixed (char* local_pszObjName = pszObjName)
            @this.SetActiveObject(pActiveObject, (PCWSTR)local_pszObjName);
    }

    public static unsafe void InsertMenus(this IOleInPlaceFrame @this, SafeHandle? hmenuShared, ref OleMenuGroupWidths lpMenuWidths)
    {
        var hmenuShared_addRefed = false;
        try
        {
            fixed (OleMenuGroupWidths* local_lpMenuWidths = &lpMenuWidths)
            {
                HMENU hmenuSharedLocal;
                if (hmenuShared is not null)
                {
                    hmenuShared.DangerousAddRef(ref hmenuShared_addRefed);
                    hmenuSharedLocal = new HMENU((nint)hmenuShared.DangerousGetHandle());
                }
                else
                {
                    hmenuSharedLocal = default;
                }

                @this.InsertMenus(hmenuSharedLocal, local_lpMenuWidths);
            }
        }
        finally
        {
            if (hmenuShared_addRefed)
                hmenuShared!.DangerousRelease();
        }
    }

    public static void SetMenu(this IOleInPlaceFrame @this, SafeHandle? hmenuShared, IntPtr holemenu, HWND hwndActiveObject)
    {
        var hmenuShared_addRefed = false;
        try
        {
            HMENU hmenuSharedLocal;
            if (hmenuShared is not null)
            {
                hmenuShared.DangerousAddRef(ref hmenuShared_addRefed);
                hmenuSharedLocal = new HMENU((nint)hmenuShared.DangerousGetHandle());
            }
            else
            {
                hmenuSharedLocal = default;
            }

            @this.SetMenu(hmenuSharedLocal, holemenu, hwndActiveObject);
        }
        finally
        {
            if (hmenuShared_addRefed)
                hmenuShared!.DangerousRelease();
        }
    }

    public static void RemoveMenus(this IOleInPlaceFrame @this, SafeHandle? hmenuShared)
    {
        var hmenuShared_addRefed = false;
        try
        {
            HMENU hmenuSharedLocal;
            if (hmenuShared is not null)
            {
                hmenuShared.DangerousAddRef(ref hmenuShared_addRefed);
                hmenuSharedLocal = new HMENU((nint)hmenuShared.DangerousGetHandle());
            }
            else
            {
                hmenuSharedLocal = default;
            }

            @this.RemoveMenus(hmenuSharedLocal);
        }
        finally
        {
            if (hmenuShared_addRefed)
                hmenuShared!.DangerousRelease();
        }
    }

    public static unsafe void SetStatusText(this IOleInPlaceFrame @this, string pszStatusText)
    {
        fixed (char* local_pszStatusText = pszStatusText)
            @this.SetStatusText((PCWSTR)local_pszStatusText);
    }

    public static unsafe void TranslateAccelerator(this IOleInPlaceFrame @this, in MSG lpmsg, ushort wID)
    {
        fixed (MSG* local_lpmsg = &lpmsg)
            @this.TranslateAccelerator(local_lpmsg, wID);
    }
    #endregion

    #region System.Com
    public static unsafe void Stat(this IStream @this, out STATSTG pstatstg, uint grfStatFlag)
    {
        fixed (STATSTG* local_pstatstg = &pstatstg)
            @this.Stat(local_pstatstg, grfStatFlag);
    }
    #endregion

    #region System.Com.StructuredStorage
    public static unsafe void Next(this IEnumSTATSTG @this, Span<STATSTG> rgelt, uint* pceltFetched)
    {
        fixed (STATSTG* local_rgelt = &rgelt.GetPinnableReference())
            @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
    }

    public static unsafe void CreateStream(this IStorage @this, string pwcsName, STGM grfMode, uint reserved1, uint reserved2, out Windows.Win32.System.Com.IStream? ppstm)
    {
        fixed (char* local_pwcsName = pwcsName)
            @this.CreateStream((PCWSTR)local_pwcsName, grfMode, reserved1, reserved2, out ppstm);
    }

    public static unsafe void OpenStream(this IStorage @this, string pwcsName, void* reserved1, STGM grfMode, uint reserved2, out Windows.Win32.System.Com.IStream? ppstm)
    {
        fixed (char* local_pwcsName = pwcsName)
            @this.OpenStream((PCWSTR)local_pwcsName, reserved1, grfMode, reserved2, out ppstm);
    }

    public static unsafe void CreateStorage(this IStorage @this, string pwcsName, STGM grfMode, uint reserved1, uint reserved2, out IStorage? ppstg)
    {
        fixed (char* local_pwcsName = pwcsName)
            @this.CreateStorage((PCWSTR)local_pwcsName, grfMode, reserved1, reserved2, out ppstg);
    }

    public static unsafe void OpenStorage(this IStorage @this, string pwcsName, IStorage? pstgPriority, STGM grfMode, in ushort* snbExclude, uint reserved, out IStorage? ppstg)
    {
        fixed (ushort** local_snbExclude = &snbExclude)
        fixed (char* local_pwcsName = pwcsName)
            @this.OpenStorage((PCWSTR)local_pwcsName, pstgPriority, grfMode, local_snbExclude, reserved, out ppstg);
    }

    public static unsafe void CopyTo(this IStorage @this, ReadOnlySpan<Guid> rgiidExclude, ushort** snbExclude, IStorage? pstgDest)
    {
        fixed (Guid* local_rgiidExclude = &rgiidExclude.GetPinnableReference())
            @this.CopyTo((uint)rgiidExclude.Length, local_rgiidExclude, snbExclude, pstgDest);
    }

    public static unsafe void MoveElementTo(this IStorage @this, string pwcsName, IStorage? pstgDest, string pwcsNewName, STGMOVE grfFlags)
    {
        fixed (char* local_pwcsNewName = pwcsNewName)
        fixed (char* local_pwcsName = pwcsName)
            @this.MoveElementTo((PCWSTR)local_pwcsName, pstgDest, (PCWSTR)local_pwcsNewName, grfFlags);
    }

    public static unsafe void DestroyElement(this IStorage @this, string pwcsName)
    {
        fixed (char* local_pwcsName = pwcsName)
            @this.DestroyElement((PCWSTR)local_pwcsName);
    }

    public static unsafe void RenameElement(this IStorage @this, string pwcsOldName, string pwcsNewName)
    {
        fixed (char* local_pwcsNewName = pwcsNewName)
        fixed (char* local_pwcsOldName = pwcsOldName)
            @this.RenameElement((PCWSTR)local_pwcsOldName, (PCWSTR)local_pwcsNewName);
    }

    public static unsafe void SetElementTimes(this IStorage @this, string pwcsName, in FILETIME pctime, in FILETIME patime, in FILETIME pmtime)
    {
        fixed (FILETIME* local_pmtime = &pmtime)
        fixed (FILETIME* local_patime = &patime)
        fixed (FILETIME* local_pctime = &pctime)
        fixed (char* local_pwcsName = pwcsName)
            @this.SetElementTimes((PCWSTR)local_pwcsName, local_pctime, local_patime, local_pmtime);
    }

    public static unsafe void SetClass(this IStorage @this, in Guid clsid)
    {
        fixed (Guid* local_clsid = &clsid)
            @this.SetClass(local_clsid);
    }

    public static unsafe void Stat(this IStorage @this, out STATSTG pstatstg, uint grfStatFlag)
    {
        fixed (STATSTG* local_pstatstg = &pstatstg)
            @this.Stat(local_pstatstg, grfStatFlag);
    }
    #endregion

    #region System.Com
    public static unsafe void Next(this IEnumFORMATETC @this, Span<FORMATETC> rgelt, uint* pceltFetched)
    {
        fixed (FORMATETC* local_rgelt = &rgelt.GetPinnableReference())
            @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
    }

    public static unsafe void GetClassID(this IPersist @this, out Guid pClassID)
    {
        fixed (Guid* local_pClassID = &pClassID)
            @this.GetClassID(local_pClassID);
    }

    public static unsafe void GetClassID(this IPersistStream @this, out Guid pClassID)
    {
        fixed (Guid* local_pClassID = &pClassID)
            @this.GetClassID(local_pClassID);
    }

    public static unsafe void GetSizeMax(this IPersistStream @this, out ulong pcbSize)
    {
        fixed (ulong* local_pcbSize = &pcbSize)
            @this.GetSizeMax(local_pcbSize);
    }

    public static unsafe HRESULT Next(this IEnumMoniker @this, IMoniker?[] rgelt, uint* pceltFetched)
    {
        return @this.Next((uint)rgelt.Length, rgelt, pceltFetched);
    }

    public static unsafe void Register(this IRunningObjectTable @this, ROT_FLAGS grfFlags, object punkObject, IMoniker? pmkObjectName, out uint pdwRegister)
    {
        fixed (uint* local_pdwRegister = &pdwRegister)
            @this.Register(grfFlags, punkObject, pmkObjectName, local_pdwRegister);
    }

    public static unsafe void NoteChangeTime(this IRunningObjectTable @this, uint dwRegister, in FILETIME pfiletime)
    {
        fixed (FILETIME* local_pfiletime = &pfiletime)
            @this.NoteChangeTime(dwRegister, local_pfiletime);
    }

    public static unsafe void GetTimeOfLastChange(this IRunningObjectTable @this, IMoniker? pmkObjectName, out FILETIME pfiletime)
    {
        fixed (FILETIME* local_pfiletime = &pfiletime)
            @this.GetTimeOfLastChange(pmkObjectName, local_pfiletime);
    }

    public static unsafe HRESULT Next(this IEnumString @this, Span<PWSTR> rgelt, uint* pceltFetched)
    {
        fixed (PWSTR* local_rgelt = &rgelt.GetPinnableReference())
            return @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
    }

    public static unsafe void SetBindOptions(this IBindCtx @this, in BIND_OPTS pbindopts)
    {
        fixed (BIND_OPTS* local_pbindopts = &pbindopts)
            @this.SetBindOptions(local_pbindopts);
    }

    public static unsafe void GetBindOptions(this IBindCtx @this, ref BIND_OPTS pbindopts)
    {
        fixed (BIND_OPTS* local_pbindopts = &pbindopts)
            @this.GetBindOptions(local_pbindopts);
    }

    public static unsafe void GetClassID(this IMoniker @this, out Guid pClassID)
    {
        fixed (Guid* local_pClassID = &pClassID)
            @this.GetClassID(local_pClassID);
    }

    public static unsafe void GetSizeMax(this IMoniker @this, out ulong pcbSize)
    {
        fixed (ulong* local_pcbSize = &pcbSize)
            @this.GetSizeMax(local_pcbSize);
    }

    public static unsafe void BindToObject(this IMoniker @this, IBindCtx? pbc, IMoniker? pmkToLeft, in Guid riidResult, out void* ppvResult)
    {
        fixed (void** local_ppvResult = &ppvResult)
        fixed (Guid* local_riidResult = &riidResult)
            @this.BindToObject(pbc, pmkToLeft, local_riidResult, local_ppvResult);
    }

    public static unsafe void BindToStorage(this IMoniker @this, IBindCtx? pbc, IMoniker? pmkToLeft, in Guid riid, out void* ppvObj)
    {
        fixed (void** local_ppvObj = &ppvObj)
        fixed (Guid* local_riid = &riid)
            @this.BindToStorage(pbc, pmkToLeft, local_riid, local_ppvObj);
    }

    public static unsafe void Hash(this IMoniker @this, out uint pdwHash)
    {
        fixed (uint* local_pdwHash = &pdwHash)
            @this.Hash(local_pdwHash);
    }

    public static unsafe void GetTimeOfLastChange(this IMoniker @this, IBindCtx? pbc, IMoniker? pmkToLeft, out FILETIME pFileTime)
    {
        fixed (FILETIME* local_pFileTime = &pFileTime)
            @this.GetTimeOfLastChange(pbc, pmkToLeft, local_pFileTime);
    }

    public static unsafe void GetDisplayName(this IMoniker @this, IBindCtx? pbc, IMoniker? pmkToLeft, out PWSTR ppszDisplayName)
    {
        fixed (PWSTR* local_ppszDisplayName = &ppszDisplayName)
            @this.GetDisplayName(pbc, pmkToLeft, local_ppszDisplayName);
    }

    public static unsafe void ParseDisplayName(this IMoniker @this, IBindCtx? pbc, IMoniker? pmkToLeft, PWSTR pszDisplayName, out uint pchEaten, out IMoniker? ppmkOut)
    {
        fixed (uint* local_pchEaten = &pchEaten)
            @this.ParseDisplayName(pbc, pmkToLeft, pszDisplayName, local_pchEaten, out ppmkOut);
    }

    public static unsafe void IsSystemMoniker(this IMoniker @this, out uint pdwMksys)
    {
        fixed (uint* local_pdwMksys = &pdwMksys)
            @this.IsSystemMoniker(local_pdwMksys);
    }

    public static unsafe void OnDataChange(this IAdviseSink @this, in FORMATETC pFormatetc, in STGMEDIUM pStgmed)
    {
        fixed (FORMATETC* local_pFormatetc = &pFormatetc)
            @this.OnDataChange(local_pFormatetc, in pStgmed);
    }
    #endregion

    #region System.Com
    public static unsafe void Next(this IEnumSTATDATA @this, STATDATA[] rgelt, uint* pceltFetched)
    {
        @this.Next((uint)rgelt.Length, rgelt, pceltFetched);
    }

    public static unsafe void GetData(this IDataObject @this, in FORMATETC pformatetcIn, out STGMEDIUM pmedium)
    {
        fixed (FORMATETC* local_pformatetcIn = &pformatetcIn)
            @this.GetData(local_pformatetcIn, out pmedium);
    }

    public static unsafe void GetDataHere(this IDataObject @this, in FORMATETC pformatetc, ref STGMEDIUM pmedium)
    {
        fixed (FORMATETC* local_pformatetc = &pformatetc)
            @this.GetDataHere(local_pformatetc, ref pmedium);
    }

    public static unsafe HRESULT QueryGetData(this IDataObject @this, in FORMATETC pformatetc)
    {
        fixed (FORMATETC* local_pformatetc = &pformatetc)
            return @this.QueryGetData(local_pformatetc);
    }

    public static unsafe HRESULT GetCanonicalFormatEtc(this IDataObject @this, in FORMATETC pformatectIn, out FORMATETC pformatetcOut)
    {
        fixed (FORMATETC* local_pformatetcOut = &pformatetcOut)
        fixed (FORMATETC* local_pformatectIn = &pformatectIn)
            return @this.GetCanonicalFormatEtc(local_pformatectIn, local_pformatetcOut);
    }

    public static unsafe void SetData(this IDataObject @this, in FORMATETC pformatetc, in STGMEDIUM pmedium, BOOL fRelease)
    {
        fixed (FORMATETC* local_pformatetc = &pformatetc)
            @this.SetData(local_pformatetc, in pmedium, fRelease);
    }

    public static unsafe void DAdvise(this IDataObject @this, in FORMATETC pformatetc, uint advf, IAdviseSink? pAdvSink, out uint pdwConnection)
    {
        fixed (uint* local_pdwConnection = &pdwConnection)
        fixed (FORMATETC* local_pformatetc = &pformatetc)
            @this.DAdvise(local_pformatetc, advf, pAdvSink, local_pdwConnection);
    }
    #endregion

    #region System.Ole
    public static unsafe void DragEnter(this IDropTarget @this, IDataObject? pDataObj, MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, ref uint pdwEffect)
    {
        fixed (uint* local_pdwEffect = &pdwEffect)
            @this.DragEnter(pDataObj, grfKeyState, pt, local_pdwEffect);
    }

    public static unsafe void DragOver(this IDropTarget @this, MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, ref uint pdwEffect)
    {
        fixed (uint* local_pdwEffect = &pdwEffect)
            @this.DragOver(grfKeyState, pt, local_pdwEffect);
    }

    public static unsafe void Drop(this IDropTarget @this, IDataObject? pDataObj, MODIFIERKEYS_FLAGS grfKeyState, POINTL pt, ref uint pdwEffect)
    {
        fixed (uint* local_pdwEffect = &pdwEffect)
            @this.Drop(pDataObj, grfKeyState, pt, local_pdwEffect);
    }
    #endregion

    #region Web.MsHtml
    public static unsafe HRESULT ShowContextMenu(this IDocHostUIHandler @this, uint dwID, in Point ppt, object? pcmdtReserved, object? pdispReserved)
    {
        fixed (Point* local_ppt = &ppt)
            return @this.ShowContextMenu(dwID, local_ppt, pcmdtReserved, pdispReserved);
    }

    public static unsafe HRESULT GetHostInfo(this IDocHostUIHandler @this, ref DOCHOSTUIINFO pInfo)
    {
        fixed (DOCHOSTUIINFO* local_pInfo = &pInfo)
            return @this.GetHostInfo(local_pInfo);
    }

    public static unsafe HRESULT ResizeBorder(this IDocHostUIHandler @this, in RECT prcBorder, IOleInPlaceUIWindow? pUIWindow, BOOL fRameWindow)
    {
        fixed (RECT* local_prcBorder = &prcBorder)
            return @this.ResizeBorder(local_prcBorder, pUIWindow, fRameWindow);
    }

    public static unsafe HRESULT TranslateAccelerator(this IDocHostUIHandler @this, in MSG lpMsg, in Guid pguidCmdGroup, uint nCmdID)
    {
        fixed (Guid* local_pguidCmdGroup = &pguidCmdGroup)
        fixed (MSG* local_lpMsg = &lpMsg)
            return @this.TranslateAccelerator(local_lpMsg, local_pguidCmdGroup, nCmdID);
    }

    public static unsafe HRESULT GetOptionKeyPath(this IDocHostUIHandler @this, out PWSTR pchKey, uint dw)
    {
        fixed (PWSTR* local_pchKey = &pchKey)
            return @this.GetOptionKeyPath(local_pchKey, dw);
    }

    public static unsafe HRESULT TranslateUrl(this IDocHostUIHandler @this, uint dwTranslate, PWSTR pchURLIn, out PWSTR ppchURLOut)
    {
        fixed (PWSTR* local_ppchURLOut = &ppchURLOut)
            return @this.TranslateUrl(dwTranslate, pchURLIn, local_ppchURLOut);
    }
    #endregion
}
