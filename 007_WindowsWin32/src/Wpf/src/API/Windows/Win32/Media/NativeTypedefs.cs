using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Media
{
    /// <inheritdoc cref="__MIDL___MIDL_itf_mmeapi_0000_0000_0002"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HTASK : global::System.IEquatable<HTASK>
    {
        public readonly nint Value;

        public HTASK(nint value) => this.Value = value;

        public static implicit operator nint(HTASK value) => value.Value;

        public static explicit operator HTASK(nint value) => new HTASK(value);

        public static bool operator ==(HTASK left, HTASK right) => left.Value == right.Value;

        public static bool operator !=(HTASK left, HTASK right) => !(left == right);

        public bool Equals(HTASK other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HTASK other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
