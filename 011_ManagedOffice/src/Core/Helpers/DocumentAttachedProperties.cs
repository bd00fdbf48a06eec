using System;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Word;
using static System.Int32;

namespace ManagedOffice
{
    /// <summary>
    /// Holds extension fields for Word documents; each field is one instance created once and
    /// shared.
    /// </summary>
    internal static class DocumentAttachedProperties
    {
        /// <summary>
        /// Gets an extension field indicating whether the document has been initialized for snippets.
        /// </summary>
        public static ExtensionField<Document, bool> IsInitializedForSnippets { get; } =
            new ExtensionField<Document, bool>();
    }
}
