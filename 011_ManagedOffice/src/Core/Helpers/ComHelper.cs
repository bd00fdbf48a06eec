using System.Runtime.InteropServices;

namespace ManagedOffice
{
    internal static class ComHelper
    {
        /// <summary>
        /// Tries to release a COM object without throwing any exceptions.
        /// </summary>
        public static void TryRelease(object o)
        {
            try {
                if (o != null) {
                    Marshal.ReleaseComObject(o);
                }
            } catch {
                // Don't throw.
            }
        }

        /// <summary>
        /// Gets the native COM error code from a COM exception, coming from Word. Apparently .NET isn't always
        /// to correctly map custom errors to types of exceptions and when it fails will deliver them as COM exceptions.
        /// </summary>
        public static uint GetErrorCode(this COMException e)
        {
            return unchecked((uint)e.ErrorCode); // There's many places where "int" and "uint" types are being mixed. Noisy code.
        }
    }
}
