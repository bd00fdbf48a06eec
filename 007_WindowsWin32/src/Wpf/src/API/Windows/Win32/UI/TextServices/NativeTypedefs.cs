using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.UI.TextServices
{
    /// <inheritdoc cref="HKL"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HKL : global::System.IEquatable<HKL>
    {
        public readonly nint Value;

        public HKL(nint value) => this.Value = value;

        public static implicit operator nint(HKL value) => value.Value;

        public static explicit operator HKL(nint value) => new HKL(value);

        public static bool operator ==(HKL left, HKL right) => left.Value == right.Value;

        public static bool operator !=(HKL left, HKL right) => !(left == right);

        public bool Equals(HKL other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HKL other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
