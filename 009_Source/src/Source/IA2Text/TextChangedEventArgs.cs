/*
 * Describes a text change by source ID, event code and action, with the action defaulting to
 * Updated.
 */
using System;
using System.Windows.Forms;

namespace IA2Text;

public class TextChangedEventArgs {
    public int? SourceUniqueId { get; init; }
    public uint? SourceEvent { get; init; }
    public TextChangeAction Action { get; init; } = TextChangeAction.Updated;

}
