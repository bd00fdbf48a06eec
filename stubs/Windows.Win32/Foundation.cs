// Stand-in for the Microsoft.Windows.CsWin32 generated code (the generator is not available here).
using global::System.CodeDom.Compiler;
using global::System.Diagnostics;

namespace Windows.Win32.Foundation
{
	/// <summary>The Win32 BOOL (a 32-bit integer; nonzero is true).</summary>
	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct BOOL
	{
		public readonly int Value;

		public BOOL(bool value) => this.Value = value ? 1 : 0;

		public static implicit operator bool(BOOL value) => value.Value != 0;

		public static implicit operator BOOL(bool value) => new BOOL(value);
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct HANDLE
	{
		public readonly nint Value;

		public HANDLE(nint value) => this.Value = value;

		public static implicit operator nint(HANDLE value) => value.Value;

		public static explicit operator HANDLE(nint value) => new HANDLE(value);
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct HINSTANCE
	{
		public readonly nint Value;

		public HINSTANCE(nint value) => this.Value = value;

		public static HINSTANCE Null => default;

		public static explicit operator HINSTANCE(nint value) => new HINSTANCE(value);
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct HRESULT : global::System.IEquatable<HRESULT>
	{
		public readonly int Value;

		public HRESULT(int value) => this.Value = value;

		/// <summary>S_OK (0).</summary>
		public static readonly HRESULT S_OK = new HRESULT(0);

		/// <summary>S_FALSE (1).</summary>
		public static readonly HRESULT S_FALSE = new HRESULT(1);

		/// <summary>E_INVALIDARG (0x80070057).</summary>
		public static readonly HRESULT E_INVALIDARG = new HRESULT(unchecked((int)0x80070057));

		/// <summary>RPC_E_SERVERCALL_RETRYLATER (0x8001010A).</summary>
		public static readonly HRESULT RPC_E_SERVERCALL_RETRYLATER = new HRESULT(unchecked((int)0x8001010A));

		public static implicit operator int(HRESULT value) => value.Value;

		public static explicit operator HRESULT(int value) => new HRESULT(value);

		public static bool operator ==(HRESULT left, HRESULT right) => left.Value == right.Value;

		public static bool operator !=(HRESULT left, HRESULT right) => !(left == right);

		public bool Equals(HRESULT other) => this.Value == other.Value;

		public override bool Equals(object obj) => obj is HRESULT other && this.Equals(other);

		public override int GetHashCode() => this.Value.GetHashCode();

		public bool Succeeded => this.Value >= 0;
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct HWND : global::System.IEquatable<HWND>
	{
		public readonly nint Value;

		public HWND(nint value) => this.Value = value;

		public static HWND Null => default;

		/// <summary>HWND_MESSAGE ((HWND)-3), the parent of message-only windows.</summary>
		public static HWND HWND_MESSAGE => new HWND(-3);

		public bool IsNull => this.Value == 0;

		public static implicit operator nint(HWND value) => value.Value;

		public static explicit operator HWND(nint value) => new HWND(value);

		public static bool operator ==(HWND left, HWND right) => left.Value == right.Value;

		public static bool operator !=(HWND left, HWND right) => !(left == right);

		public bool Equals(HWND other) => this.Value == other.Value;

		public override bool Equals(object obj) => obj is HWND other && this.Equals(other);

		public override int GetHashCode() => this.Value.GetHashCode();
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct LPARAM
	{
		public readonly nint Value;

		public LPARAM(nint value) => this.Value = value;

		public static implicit operator nint(LPARAM value) => value.Value;

		public static implicit operator LPARAM(nint value) => new LPARAM(value);
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct LRESULT
	{
		public readonly nint Value;

		public LRESULT(nint value) => this.Value = value;

		public static explicit operator LRESULT(nint value) => new LRESULT(value);
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct NTSTATUS
	{
		public readonly int Value;

		public static implicit operator int(NTSTATUS value) => value.Value;
	}

	/// <summary>A pointer to a constant, null-terminated UTF-16 string.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly unsafe struct PCWSTR
	{
		public readonly char* Value;

		public PCWSTR(char* value) => this.Value = value;

		public static implicit operator PCWSTR(char* value) => new PCWSTR(value);
	}

	/// <summary>A pointer to a null-terminated UTF-16 string.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly unsafe struct PWSTR
	{
		public readonly char* Value;

		public PWSTR(char* value) => this.Value = value;

		public static implicit operator PWSTR(char* value) => new PWSTR(value);
	}

	/// <summary>POINTL: a point with 32-bit coordinates.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct POINTL
	{
		public int x;

		public int y;

		public POINTL(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator global::System.Drawing.Point(POINTL value) => new global::System.Drawing.Point(value.x, value.y);
	}

	/// <summary>RECT: a rectangle by its left, top, right and bottom edges.</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;

		public int top;

		public int right;

		public int bottom;

		public RECT(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}

		public readonly int Width => this.right - this.left;

		public readonly int Height => this.bottom - this.top;

		public readonly bool IsEmpty => this.left >= this.right || this.top >= this.bottom;

		public static implicit operator global::System.Drawing.Rectangle(RECT value) => new global::System.Drawing.Rectangle(value.left, value.top, value.Width, value.Height);

		public static implicit operator RECT(global::System.Drawing.Rectangle value) => new RECT(value.Left, value.Top, value.Right, value.Bottom);
	}

	/// <summary>WIN32_ERROR: the Win32 error codes (GetLastError).</summary>
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public enum WIN32_ERROR : uint
	{
	}

	[DebuggerDisplay("{Value}")]
	[GeneratedCode("Microsoft.Windows.CsWin32", "0.2.46-beta+0e9cbfc7b9")]
	public readonly struct WPARAM
	{
		public readonly nuint Value;

		public WPARAM(nuint value) => this.Value = value;

		public static implicit operator WPARAM(nuint value) => new WPARAM(value);
	}
}
