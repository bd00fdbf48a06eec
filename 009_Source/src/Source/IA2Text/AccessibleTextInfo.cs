/*
 * Extends the cached accessible wrapper with text data: the character count, the full text and
 * whether the element is editable.
 */
using IAccessible2Lib;
using ManagedIAccessible2;
using System;
using System.Windows.Forms;

namespace IA2Text;

public partial class AccessibleTextInfo : Accessible2Info
{
    private readonly AccessibleText _acc;
    private int? _nCharacters;
    private string _text;

    public AccessibleTextInfo(AccessibleText accessible) : base(accessible)
    {
        _acc = accessible ?? throw new ArgumentNullException(nameof(accessible));
    }

    public new AccessibleText Accessible => _acc;

    public int NCharacters => _nCharacters ??= _acc.NCharacters;
    public string Text => _text ??= GetText() ?? string.Empty;

    /// <summary>
    /// Requires the IAccessible2 editable flag and the absence of the MSAA read-only flag.
    /// </summary>
    public bool IsEditable => HasState(IA2States.IA2_STATE_EDITABLE) && !HasState(AccessibleStates.ReadOnly);

    private string GetText()
    {
        // LibreOffice gets an explicit end offset; other frameworks pass -1, which IAccessible2
        // defines as the end of the text.
        return Framework == IA2Framework.LibreOffice ? _acc.GetText(0, _acc.NCharacters) : _acc.GetText(0, -1);
    }
}
