using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.UI.HiDpi
{
    /// <inheritdoc cref="DPI_AWARENESS_CONTEXT"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct DPI_AWARENESS_CONTEXT : global::System.IEquatable<DPI_AWARENESS_CONTEXT>
    {
        public readonly nint Value;

        public DPI_AWARENESS_CONTEXT(nint value) => this.Value = value;

        public static implicit operator nint(DPI_AWARENESS_CONTEXT value) => value.Value;

        public static explicit operator DPI_AWARENESS_CONTEXT(nint value) => new DPI_AWARENESS_CONTEXT(value);

        public static bool operator ==(DPI_AWARENESS_CONTEXT left, DPI_AWARENESS_CONTEXT right) => left.Value == right.Value;

        public static bool operator !=(DPI_AWARENESS_CONTEXT left, DPI_AWARENESS_CONTEXT right) => !(left == right);

        public bool Equals(DPI_AWARENESS_CONTEXT other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is DPI_AWARENESS_CONTEXT other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
