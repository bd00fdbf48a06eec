using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.UI.Accessibility
{
    /// <inheritdoc cref="HWINEVENTHOOK"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HWINEVENTHOOK : global::System.IEquatable<HWINEVENTHOOK>
    {
        public readonly nint Value;

        public HWINEVENTHOOK(nint value) => this.Value = value;

        public static HWINEVENTHOOK Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HWINEVENTHOOK value) => value.Value;

        public static explicit operator HWINEVENTHOOK(nint value) => new HWINEVENTHOOK(value);

        public static bool operator ==(HWINEVENTHOOK left, HWINEVENTHOOK right) => left.Value == right.Value;

        public static bool operator !=(HWINEVENTHOOK left, HWINEVENTHOOK right) => !(left == right);

        public bool Equals(HWINEVENTHOOK other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HWINEVENTHOOK other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
