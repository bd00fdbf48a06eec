// The IAccessible2 interop compiled into Priteno.Core carries [TypeIdentifier], NoPIA's mark of an embedded copy of a type
// whose real home is another assembly; the compiler hides such types from the assemblies that reference Priteno.Core
// (ZallaFen names them). Priteno.Core is their home, so this attribute (found before System.Runtime.InteropServices')
// takes the mark's place.
namespace IAccessible2Lib
{
    using System;

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Struct)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute(string scope = null, string identifier = null) { }
    }
}
