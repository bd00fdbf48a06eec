using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.UI.WindowsAndMessaging
{
    /// <inheritdoc cref="HHOOK"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HHOOK : global::System.IEquatable<HHOOK>
    {
        public readonly nint Value;

        public HHOOK(nint value) => this.Value = value;

        public static HHOOK Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HHOOK value) => value.Value;

        public static explicit operator HHOOK(nint value) => new HHOOK(value);

        public static bool operator ==(HHOOK left, HHOOK right) => left.Value == right.Value;

        public static bool operator !=(HHOOK left, HHOOK right) => !(left == right);

        public bool Equals(HHOOK other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HHOOK other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    /// <inheritdoc cref="HMENU"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HMENU : global::System.IEquatable<HMENU>
    {
        public readonly nint Value;

        public HMENU(nint value) => this.Value = value;

        public static HMENU Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HMENU value) => value.Value;

        public static explicit operator HMENU(nint value) => new HMENU(value);

        public static bool operator ==(HMENU left, HMENU right) => left.Value == right.Value;

        public static bool operator !=(HMENU left, HMENU right) => !(left == right);

        public bool Equals(HMENU other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HMENU other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
