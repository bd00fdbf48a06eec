/*
 * Plain data struct with fields kept in declaration order; its IntPtr and UIntPtr fields change
 * size between 32-bit and 64-bit processes.
 */
using System;

namespace Windows.Win32.System.Threading
{
    public struct PROCESS_BASIC_INFORMATION
    {
        public uint ExitStatus;
        public IntPtr PebBaseAddress;
        public UIntPtr AffinityMask;
        public int BasePriority;
        public UIntPtr UniqueProcessId;
        public UIntPtr InheritedFromUniqueProcessId;
    }
}
