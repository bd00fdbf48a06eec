// The decompiled interop pieces compiled into this stand-in carry [TypeIdentifier], NoPIA's mark of an embedded copy of a
// type whose real home is another assembly; the compiler hides such types from the assemblies that reference them. This
// stand-in is their home, so this attribute (found before System.Runtime.InteropServices') takes the mark's place.
using System;

namespace Microsoft.Office.Core
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Struct)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }
}
