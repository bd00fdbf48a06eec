using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Windows.Win32.Foundation;

namespace Windows.Win32.System.Com.StructuredStorage
{
    [ComImport()]
    [Guid("0000000B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public interface IStorage
    {
        void CreateStream(PCWSTR pwcsName, STGM grfMode, uint reserved1, uint reserved2, out IStream ppstm);
        unsafe void OpenStream(PCWSTR pwcsName, void* reserved1, STGM grfMode, uint reserved2, out IStream ppstm);
        void CreateStorage(PCWSTR pwcsName, STGM grfMode, uint reserved1, uint reserved2, out IStorage ppstg);
        unsafe void OpenStorage(PCWSTR pwcsName, IStorage pstgPriority, STGM grfMode, ushort** snbExclude, uint reserved, out IStorage ppstg);
        unsafe void CopyTo(uint ciidExclude, [Optional()] Guid* rgiidExclude, [Optional()] ushort** snbExclude, IStorage pstgDest);
        void MoveElementTo(PCWSTR pwcsName, IStorage pstgDest, PCWSTR pwcsNewName, STGMOVE grfFlags);
        void Commit(STGC grfCommitFlags);
        void Revert();
        unsafe void EnumElements(uint reserved1, void* reserved2, uint reserved3, out IEnumSTATSTG ppenum);
        void DestroyElement(PCWSTR pwcsName);
        void RenameElement(PCWSTR pwcsOldName, PCWSTR pwcsNewName);
        unsafe void SetElementTimes(PCWSTR pwcsName, global::System.Runtime.InteropServices.ComTypes.FILETIME* pctime, global::System.Runtime.InteropServices.ComTypes.FILETIME* patime, global::System.Runtime.InteropServices.ComTypes.FILETIME* pmtime);
        unsafe void SetClass(Guid* clsid);
        void SetStateBits(uint grfStateBits, uint grfMask);
        unsafe void Stat(STATSTG* pstatstg, uint grfStatFlag);
    }
}
