// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here). A COM interface keeps
// its methods, in vtable order, up to the last one the code calls.
using global::System.CodeDom.Compiler;
using global::System.Runtime.InteropServices;
using global::Windows.Win32.Foundation;
using FILETIME = global::System.Runtime.InteropServices.ComTypes.FILETIME;
using Guid = global::System.Guid;

namespace Windows.Win32.System.Threading
{
	/// <summary>PROCESS_ACCESS_RIGHTS (OpenProcess).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum PROCESS_ACCESS_RIGHTS : uint
	{
	}

	/// <summary>PROCESS_NAME_FORMAT (QueryFullProcessImageName).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum PROCESS_NAME_FORMAT : uint
	{
	}

	/// <summary>PROCESSINFOCLASS (NtQueryInformationProcess).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum PROCESSINFOCLASS
	{
	}
}

namespace Windows.Win32.System.Diagnostics.Debug
{
	/// <summary>THREAD_ERROR_MODE (SetErrorMode).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum THREAD_ERROR_MODE : uint
	{
		SEM_NOGPFAULTERRORBOX = 0x00000002,
	}
}

namespace Windows.Win32.System.SystemServices
{
	/// <summary>MODIFIERKEYS_FLAGS (the MK_* key state of drag and drop).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum MODIFIERKEYS_FLAGS : uint
	{
	}
}

namespace Windows.Win32.System.Com
{
	/// <summary>IServiceProvider (servprov.h).</summary>
	[ComImport]
	[Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IServiceProvider
	{
		[PreserveSig]
		unsafe HRESULT QueryService(Guid* guidService, Guid* riid, void** ppvObject);
	}

	/// <summary>IStream (objidl.h), with ISequentialStream's Read and Write first.</summary>
	[ComImport]
	[Guid("0000000C-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IStream
	{
		[PreserveSig]
		unsafe HRESULT Read(void* pv, uint cb, [Optional] uint* pcbRead);

		[PreserveSig]
		unsafe HRESULT Write(void* pv, uint cb, [Optional] uint* pcbWritten);

		unsafe void Seek(long dlibMove, global::System.IO.SeekOrigin dwOrigin, [Optional] ulong* plibNewPosition);

		void SetSize(ulong libNewSize);

		unsafe void CopyTo(IStream pstm, ulong cb, [Optional] ulong* pcbRead, [Optional] ulong* pcbWritten);

		void Commit(STGC grfCommitFlags);

		void Revert();

		void LockRegion(ulong libOffset, ulong cb, uint dwLockType);

		void UnlockRegion(ulong libOffset, ulong cb, uint dwLockType);

		unsafe void Stat(STATSTG* pstatstg, uint grfStatFlag);
	}

	/// <summary>STATSTG (objidl.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct STATSTG
	{
		public PWSTR pwcsName;

		public uint type;

		public ulong cbSize;

		public FILETIME mtime;

		public FILETIME ctime;

		public FILETIME atime;

		public STGM grfMode;

		public uint grfLocksSupported;

		public Guid clsid;

		public uint grfStateBits;

		public uint reserved;
	}

	/// <summary>STGM (the storage access modes).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum STGM : uint
	{
	}

	/// <summary>STGC (the commit flags of IStream/IStorage.Commit).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum STGC : uint
	{
	}

	/// <summary>IPersist (objidl.h).</summary>
	[ComImport]
	[Guid("0000010C-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IPersist
	{
		unsafe void GetClassID(Guid* pClassID);
	}

	/// <summary>IPersistStream (objidl.h).</summary>
	[ComImport]
	[Guid("00000109-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IPersistStream : IPersist
	{
		new unsafe void GetClassID(Guid* pClassID);

		[PreserveSig]
		HRESULT IsDirty();

		void Load(IStream pStm);

		void Save(IStream pStm, BOOL fClearDirty);

		unsafe void GetSizeMax(ulong* pcbSize);
	}

	/// <summary>IMoniker (objidl.h).</summary>
	[ComImport]
	[Guid("0000000F-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IMoniker : IPersistStream
	{
		new unsafe void GetClassID(Guid* pClassID);

		[PreserveSig]
		new HRESULT IsDirty();

		new void Load(IStream pStm);

		new void Save(IStream pStm, BOOL fClearDirty);

		new unsafe void GetSizeMax(ulong* pcbSize);

		unsafe void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, Guid* riidResult, void** ppvResult);

		unsafe void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, Guid* riid, void** ppvObj);

		void Reduce(IBindCtx pbc, uint dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced);

		void ComposeWith(IMoniker pmkRight, BOOL fOnlyIfNotGeneric, out IMoniker ppmkComposite);

		void Enum(BOOL fForward, out IEnumMoniker ppenumMoniker);

		[PreserveSig]
		HRESULT IsEqual(IMoniker pmkOtherMoniker);

		unsafe void Hash(uint* pdwHash);

		[PreserveSig]
		HRESULT IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning);

		unsafe void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, FILETIME* pFileTime);

		void Inverse(out IMoniker ppmk);

		void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix);

		void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath);

		unsafe void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, PWSTR* ppszDisplayName);

		unsafe void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, PWSTR pszDisplayName, uint* pchEaten, out IMoniker ppmkOut);

		[PreserveSig]
		unsafe HRESULT IsSystemMoniker(uint* pdwMksys);
	}

	/// <summary>IBindCtx (objidl.h).</summary>
	[ComImport]
	[Guid("0000000E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IBindCtx
	{
		void RegisterObjectBound([MarshalAs(UnmanagedType.IUnknown)] object punk);

		void RevokeObjectBound([MarshalAs(UnmanagedType.IUnknown)] object punk);

		void ReleaseBoundObjects();

		unsafe void SetBindOptions(BIND_OPTS* pbindopts);

		unsafe void GetBindOptions(BIND_OPTS* pbindopts);
	}

	/// <summary>BIND_OPTS (objidl.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct BIND_OPTS
	{
		public uint cbStruct;

		public uint grfFlags;

		public uint grfMode;

		public uint dwTickCountDeadline;
	}

	/// <summary>IRunningObjectTable (objidl.h).</summary>
	[ComImport]
	[Guid("00000010-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IRunningObjectTable
	{
		unsafe void Register(ROT_FLAGS grfFlags, [MarshalAs(UnmanagedType.IUnknown)] object punkObject, IMoniker pmkObjectName, uint* pdwRegister);

		void Revoke(uint dwRegister);

		[PreserveSig]
		HRESULT IsRunning(IMoniker pmkObjectName);

		void GetObject(IMoniker pmkObjectName, [MarshalAs(UnmanagedType.IUnknown)] out object ppunkObject);

		unsafe void NoteChangeTime(uint dwRegister, FILETIME* pfiletime);

		unsafe void GetTimeOfLastChange(IMoniker pmkObjectName, FILETIME* pfiletime);
	}

	/// <summary>ROT_FLAGS (IRunningObjectTable.Register).</summary>
	[global::System.Flags]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum ROT_FLAGS : uint
	{
	}

	/// <summary>IEnumMoniker (objidl.h).</summary>
	[ComImport]
	[Guid("00000102-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IEnumMoniker
	{
		[PreserveSig]
		unsafe HRESULT Next(uint celt, [Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IMoniker[] rgelt, [Optional] uint* pceltFetched);
	}

	/// <summary>IEnumString (objidl.h).</summary>
	[ComImport]
	[Guid("00000101-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IEnumString
	{
		[PreserveSig]
		unsafe HRESULT Next(uint celt, PWSTR* rgelt, [Optional] uint* pceltFetched);
	}

	/// <summary>FORMATETC (objidl.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct FORMATETC
	{
		/// <summary>CLIPFORMAT (a WORD).</summary>
		public ushort cfFormat;

		/// <summary>DVTARGETDEVICE*.</summary>
		public void* ptd;

		public uint dwAspect;

		public int lindex;

		public uint tymed;
	}

	/// <summary>STGMEDIUM (objidl.h); the interface pointers are kept as raw pointers, so the struct stays blittable.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct STGMEDIUM
	{
		/// <summary>TYMED (a DWORD).</summary>
		public uint tymed;

		public _Anonymous_e__Union u;

		/// <summary>IUnknown*.</summary>
		public void* pUnkForRelease;

		[StructLayout(LayoutKind.Explicit)]
		[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
		public unsafe struct _Anonymous_e__Union
		{
			[FieldOffset(0)]
			public global::Windows.Win32.Graphics.Gdi.HBITMAP hBitmap;

			/// <summary>HMETAFILEPICT.</summary>
			[FieldOffset(0)]
			public nint hMetaFilePict;

			[FieldOffset(0)]
			public global::Windows.Win32.Graphics.Gdi.HENHMETAFILE hEnhMetaFile;

			/// <summary>HGLOBAL.</summary>
			[FieldOffset(0)]
			public nint hGlobal;

			[FieldOffset(0)]
			public PWSTR lpszFileName;

			/// <summary>IStream*.</summary>
			[FieldOffset(0)]
			public void* pstm;

			/// <summary>IStorage*.</summary>
			[FieldOffset(0)]
			public void* pstg;
		}
	}

	/// <summary>STATDATA (objidl.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct STATDATA
	{
		public FORMATETC formatetc;

		public uint advf;

		public IAdviseSink pAdvSink;

		public uint dwConnection;
	}

	/// <summary>IDataObject (objidl.h).</summary>
	[ComImport]
	[Guid("0000010E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IDataObject
	{
		unsafe void GetData(FORMATETC* pformatetcIn, out STGMEDIUM pmedium);

		unsafe void GetDataHere(FORMATETC* pformatetc, ref STGMEDIUM pmedium);

		[PreserveSig]
		unsafe HRESULT QueryGetData(FORMATETC* pformatetc);

		[PreserveSig]
		unsafe HRESULT GetCanonicalFormatEtc(FORMATETC* pformatectIn, FORMATETC* pformatetcOut);

		unsafe void SetData(FORMATETC* pformatetc, in STGMEDIUM pmedium, BOOL fRelease);

		void EnumFormatEtc(uint dwDirection, out IEnumFORMATETC ppenumFormatEtc);

		unsafe void DAdvise(FORMATETC* pformatetc, uint advf, IAdviseSink pAdvSink, uint* pdwConnection);
	}

	/// <summary>IAdviseSink (objidl.h); its methods return void, not HRESULT.</summary>
	[ComImport]
	[Guid("0000010F-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IAdviseSink
	{
		[PreserveSig]
		unsafe void OnDataChange(FORMATETC* pFormatetc, in STGMEDIUM pStgmed);
	}

	/// <summary>IEnumFORMATETC (objidl.h).</summary>
	[ComImport]
	[Guid("00000103-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IEnumFORMATETC
	{
		[PreserveSig]
		unsafe HRESULT Next(uint celt, FORMATETC* rgelt, [Optional] uint* pceltFetched);
	}

	/// <summary>IEnumSTATDATA (objidl.h).</summary>
	[ComImport]
	[Guid("00000105-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IEnumSTATDATA
	{
		[PreserveSig]
		unsafe HRESULT Next(uint celt, [Out] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] STATDATA[] rgelt, [Optional] uint* pceltFetched);
	}

	/// <summary>INTERFACEINFO (objidl.h), the incoming call of IMessageFilter.HandleInComingCall.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct INTERFACEINFO
	{
		/// <summary>IUnknown*.</summary>
		public void* pUnk;

		public Guid iid;

		public ushort wMethod;
	}

	/// <summary>PENDINGMSG (IMessageFilter.MessagePending's result).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum PENDINGMSG
	{
		PENDINGMSG_WAITNOPROCESS = 1,
	}

	/// <summary>SERVERCALL (IMessageFilter.HandleInComingCall's result).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum SERVERCALL
	{
		SERVERCALL_REJECTED = 1,
	}
}

namespace Windows.Win32.System.Com.StructuredStorage
{
	/// <summary>IEnumSTATSTG (objidl.h).</summary>
	[ComImport]
	[Guid("0000000D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public interface IEnumSTATSTG
	{
		[PreserveSig]
		unsafe HRESULT Next(uint celt, global::Windows.Win32.System.Com.STATSTG* rgelt, [Optional] uint* pceltFetched);
	}

	/// <summary>STGMOVE (IStorage.MoveElementTo).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum STGMOVE
	{
	}
}

namespace Windows.Win32.System.Ole
{
	/// <summary>OLECMD (docobj.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public struct OLECMD
	{
		public uint cmdID;

		/// <summary>OLECMDF (a DWORD).</summary>
		public uint cmdf;
	}

	/// <summary>OLECMDTEXT (docobj.h); rgwz is a variable-length array of cwBuf characters.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct OLECMDTEXT
	{
		/// <summary>OLECMDTEXTF (a DWORD).</summary>
		public uint cmdtextf;

		public uint cwActual;

		public uint cwBuf;

		public fixed char rgwz[1];
	}

	/// <summary>OLEMENUGROUPWIDTHS (oleidl.h).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct OleMenuGroupWidths
	{
		public fixed int width[6];
	}
}
