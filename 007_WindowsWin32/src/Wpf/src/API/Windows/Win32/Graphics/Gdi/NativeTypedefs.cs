using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Graphics.Gdi
{
    /// <inheritdoc cref="HBITMAP"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HBITMAP : global::System.IEquatable<HBITMAP>
    {
        public readonly nint Value;

        public HBITMAP(nint value) => this.Value = value;

        public static HBITMAP Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HBITMAP value) => value.Value;

        public static explicit operator HBITMAP(nint value) => new HBITMAP(value);

        public static bool operator ==(HBITMAP left, HBITMAP right) => left.Value == right.Value;

        public static bool operator !=(HBITMAP left, HBITMAP right) => !(left == right);

        public bool Equals(HBITMAP other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HBITMAP other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    /// <inheritdoc cref="HDC"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HDC : global::System.IEquatable<HDC>
    {
        public readonly nint Value;

        public HDC(nint value) => this.Value = value;

        public static HDC Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HDC value) => value.Value;

        public static explicit operator HDC(nint value) => new HDC(value);

        public static bool operator ==(HDC left, HDC right) => left.Value == right.Value;

        public static bool operator !=(HDC left, HDC right) => !(left == right);

        public bool Equals(HDC other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HDC other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    /// <inheritdoc cref="HENHMETAFILE"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HENHMETAFILE : global::System.IEquatable<HENHMETAFILE>
    {
        public readonly nint Value;

        public HENHMETAFILE(nint value) => this.Value = value;

        public static HENHMETAFILE Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HENHMETAFILE value) => value.Value;

        public static explicit operator HENHMETAFILE(nint value) => new HENHMETAFILE(value);

        public static bool operator ==(HENHMETAFILE left, HENHMETAFILE right) => left.Value == right.Value;

        public static bool operator !=(HENHMETAFILE left, HENHMETAFILE right) => !(left == right);

        public bool Equals(HENHMETAFILE other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HENHMETAFILE other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    /// <inheritdoc cref="HGDIOBJ"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HGDIOBJ : global::System.IEquatable<HGDIOBJ>
    {
        public readonly nint Value;

        public HGDIOBJ(nint value) => this.Value = value;

        public static HGDIOBJ Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HGDIOBJ value) => value.Value;

        public static explicit operator HGDIOBJ(nint value) => new HGDIOBJ(value);

        public static bool operator ==(HGDIOBJ left, HGDIOBJ right) => left.Value == right.Value;

        public static bool operator !=(HGDIOBJ left, HGDIOBJ right) => !(left == right);

        public bool Equals(HGDIOBJ other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HGDIOBJ other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }

    /// <inheritdoc cref="HRGN"/>
    [DebuggerDisplay("{Value}")]
    [GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
    public readonly struct HRGN : global::System.IEquatable<HRGN>
    {
        public readonly nint Value;

        public HRGN(nint value) => this.Value = value;

        public static HRGN Null => default;

        public bool IsNull => this.Value == 0;

        public static implicit operator nint(HRGN value) => value.Value;

        public static explicit operator HRGN(nint value) => new HRGN(value);

        public static bool operator ==(HRGN left, HRGN right) => left.Value == right.Value;

        public static bool operator !=(HRGN left, HRGN right) => !(left == right);

        public bool Equals(HRGN other) => this.Value == other.Value;

        public override bool Equals(object obj) => obj is HRGN other && this.Equals(other);

        public override int GetHashCode() => this.Value.GetHashCode();
    }
}
