/*
 * Wraps an IAccessible2 editor object as a text document and turns WinEvents from the editor's
 * process and thread into CaretMoved and TextChanged notifications. The constructor installs two
 * out-of-context hooks, one over the IA2 text event range and one for focus, both routed to
 * WinEventProc. WinEventProc drops events from other windows and keeps those whose (object, child)
 * pair resolves to the editor or a descendant. Identity checks share three caches: _id for the
 * editor's own pair, _isDescendantCache for per-pair answers, and _knownDescendants for descendant
 * UniqueIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Win32.Foundation;
using Windows.Win32;
using Accessibility;
using AutomationCommon;
using PRITENOTextObjectModel;
using ManagedIAccessible2;
using MethodBoundaryAspect.Fody.Attributes;
using System.Runtime.CompilerServices;
using Windows.Win32.UI.Accessibility;
using System.Text;

namespace IA2Text
{
    public abstract partial class IA2Document : IA2Object, PWATextObjectModel.IDocument, IDisposable
    {
        private const uint IA2_EVENT_TEXT_ATTRIBUTE_CHANGED = 0x11A;
        private const uint IA2_EVENT_TEXT_CARET_MOVED = 0x11B;
        private const uint IA2_EVENT_TEXT_CHANGED = 0x11C;
        private const uint IA2_EVENT_TEXT_INSERTED = 0x11E;
        private const uint IA2_EVENT_TEXT_REMOVED = 0x11F;
        private const uint IA2_EVENT_TEXT_SELECTION_CHANGED = 0x121;
        private const uint EVENT_OBJECT_FOCUS = 0x8005;

        private readonly WINEVENTPROC _winEventProc;
        private readonly List<UnhookWinEventSafeHandle> _winEventHandles = new();
        /// <summary>
        /// Filled by IsDescendant with both true and false answers; IsSelfOrDescendant consults it
        /// before resolving any accessible object.
        /// </summary>
        private readonly Dictionary<AccessibleId, bool> _isDescendantCache = new();
        /// <summary>
        /// Maps a descendant's pair to its UniqueID, read by TryGetUniqueId and, through
        /// CacheDescendant, by the ancestor walk.
        /// </summary>
        private readonly Dictionary<AccessibleId, int> _knownDescendants = new();
        /// <summary>
        /// Set by IsSelf to the first pair found to resolve to the editor; after that, self checks
        /// compare pairs without resolving objects.
        /// </summary>
        private AccessibleId? _id;


        protected IA2Document(Accessible2 editor, IA2Application application) : base(true)
        {
            Accessible = editor ?? throw new ArgumentNullException(nameof(editor));
            Application = application ?? throw new ArgumentNullException(nameof(application));
            // The comparer orders objects relative to the editor as root.
            AccessibleComparer = new(Accessible);

            _winEventProc = WinEventProc;
            // GetWindowThreadProcessId returns the window's thread and outputs its process, so
            // both hooks receive events only from that thread.
            uint dwEventThread = PInvoke.GetWindowThreadProcessId((HWND)Accessible.WindowHandle, out uint processId);
            // The range covers every ID from attribute change to selection change; WinEventProc
            // handles only some of them, and the others fall through the switch with no effect.
            _winEventHandles.Add(PInvoke.SetWinEventHook(
                IA2_EVENT_TEXT_ATTRIBUTE_CHANGED,
                IA2_EVENT_TEXT_SELECTION_CHANGED,
                null,
                _winEventProc,
                processId,
                dwEventThread,
                PInvoke.WINEVENT_OUTOFCONTEXT));
            _winEventHandles.Add(PInvoke.SetWinEventHook(
                EVENT_OBJECT_FOCUS,
                EVENT_OBJECT_FOCUS,
                null,
                _winEventProc,
                processId,
                dwEventThread,
                PInvoke.WINEVENT_OUTOFCONTEXT));
        }

        public override IA2Application Application { get; }

        public bool ShowInsertionsAndDeletionsInline => false;

        [IA2Operation]
        public IEnumerable<IA2Paragraph> Paragraphs => GetParagraphs();

        public string FullName => string.Empty;

        PWATextObjectModel.IApplication PWATextObjectModel.IDocument.Application => Application;

        internal Accessible2 Accessible { get; }

        internal Accessible2Comparer AccessibleComparer { get; }

        public event EventHandler CaretMoved;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        internal event EventHandler<TextChangedEventArgs> TextChangedInternal;

        [IA2Operation]
        public IA2Range GetCaretRange()
        {
            // Any exception from GetCaretRangeCore is swallowed and becomes a null result.
            try
            {
                return GetCaretRangeCore();
            }
            catch
            {
            }

            return null;
        }

        protected override void DisposeCore()
        {
            // Unhooking first stops new events from arriving; only then is the delegate handed to
            // WinEventHelper.DelayGC and the base cleanup run.
            _winEventHandles.ForEach(x => x.Dispose());
            _winEventHandles.Clear();
            WinEventHelper.DelayGC(_winEventProc);

            base.DisposeCore();
        }


        internal string GetText(AccessibleText acc)
        {
            // FixedText editors are read with an explicit end of NCharacters; others pass -1,
            // which IAccessible2 treats as the end of the text.
            if (Application.EditorInfo.Type == EditorType.FixedText)
            {
                return acc.GetText(0, acc.NCharacters);
            }
            else
            {
                return acc.GetText(0, -1);
            }
        }

        protected AccessibleText GetAccessibleWithCaret(AccessibleText acc, out int caretOffset)
        {
            // A negative caret offset means this object has no caret, so the method returns null
            // with caretOffset -1.
            caretOffset = acc.CaretOffset;
            if (caretOffset >= 0)
            {
                int nchars = acc.NCharacters;
                // Clamps to the last character: with 5 characters and the caret at 5 (end of
                // text), the character at 4 is checked.
                int charOffset = Math.Min(caretOffset, nchars - 1);
                // NVDA: if this is a symbol, try to expand link or mail
                if (nchars > 0 && GetText(acc)[charOffset] == 0xfffc &&
                    acc.AsAccessibleHypertext() is { } hypertext && hypertext.NHyperlinks > 0)
                {
                    // U+FFFC marks an embedded object. The hyperlink at that offset is fetched
                    // and, if it exposes text, the search recurses into it, replacing caretOffset
                    // with the child's own offset. The nchars > 0 test keeps an empty text from
                    // being indexed at -1.
                    var i = hypertext.GetHyperlinkIndex(charOffset);
                    var child = hypertext.GetHyperlink(i);
                    if (child.AsAccessibleText() is { } childText)
                    {
                        return GetAccessibleWithCaret(childText, out caretOffset);
                    }
                }
                // No embedded object holds the caret, so this object is the answer.
                return acc;
            }
            else
            {
                caretOffset = -1;
                return null;
            }
        }

        /// <summary>
        /// Virtual so derived documents can react to caret moves; the base version only raises
        /// CaretMoved.
        /// </summary>
        protected virtual void OnCaretMoved(HWND hwnd, int idObject, int idChild)
        {
            CaretMoved?.Invoke(this, EventArgs.Empty);
        }

        private void WinEventProc(HWINEVENTHOOK hWinEventHook, uint @event, HWND hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime)
        {
            try
            {
                // Events from other windows on the same thread are ignored.
                if (hwnd == Accessible.WindowHandle)
                {
                    switch (@event)
                    {
                        case IA2_EVENT_TEXT_ATTRIBUTE_CHANGED:
                        case IA2_EVENT_TEXT_CHANGED:
                        case IA2_EVENT_TEXT_INSERTED:
                        case IA2_EVENT_TEXT_REMOVED:
                            // Text events from unrelated objects in the same window are dropped.
                            if (!IsSelfOrDescendant(hwnd, idObject, idChild))
                            {
                                break;
                            }
                            TextChangedEventArgs args;
                            // The args carry the source object's UniqueID when it can be found,
                            // and are Empty otherwise.
                            if (TryGetUniqueId(hwnd, idObject, idChild, out int uniqueId))
                            {
                                args = new(uniqueId);
                            }
                            else
                            {
                                args = TextChangedEventArgs.Empty;
                            }
                            // The internal handler runs before public subscribers.
                            TextChangedInternal?.Invoke(this, args);
                            TextChanged?.Invoke(this, args);
                            break;

                        case EVENT_OBJECT_FOCUS:
                            // Focus raises a text change with empty args only when the editor
                            // object itself gets focus, not a descendant.
                            if (IsSelf(hwnd, idObject, idChild))
                            {
                                TextChangedEventArgs e = TextChangedEventArgs.Empty;
                                TextChangedInternal?.Invoke(this, e);
                                TextChanged?.Invoke(this, e);
                            }
                            break;

                        case IA2_EVENT_TEXT_CARET_MOVED:
                            if (IsSelfOrDescendant(hwnd, idObject, idChild))
                            {
                                OnCaretMoved(hwnd, idObject, idChild);
                            }
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resolves the event source with AccessibleObjectFromEvent and wraps it as Accessible2.
        /// Returns null when either step fails or throws; callers dispose the result.
        /// </summary>
        private Accessible2 Accessible2FromEvent(HWND hwnd, int idObject, int idChild)
        {
            try
            {
                if (PInvoke.AccessibleObjectFromEvent(hwnd, (uint)idObject, (uint)idChild, out var iAccessible, out _) == PInvoke.S_OK)
                {
                    if (Accessible2.FromIAccessible(iAccessible) is { } acc)
                    {
                        return acc;
                    }
                }
            }
            catch
            {

            }
            return null;
        }

        internal bool IsSelfOrDescendant(HWND hwnd, int idObject, int idChild)
        {
            var id = new AccessibleId(idObject, idChild);
            // Fast path for the pair already known to be the editor.
            if (_id.HasValue && id == _id.Value)
            {
                return true;
            }
            // A cached answer, true or false, skips resolving the object.
            if (_isDescendantCache.TryGetValue(id, out bool visited))
            {
                return visited;
            }
            if (Accessible2FromEvent(hwnd, idObject, idChild) is { } acc)
            {
                using (acc)
                {
                    // IsSelf may record _id; only the descendant check fills the cache.
                    return IsSelf(acc, id) || IsDescendant(acc, id);
                }
            }
            return false;
        }

        private bool IsDescendant(Accessible2 acc, AccessibleId id)
        {
            bool ret = false;
            try
            {
                // CacheDescendant lets the ancestor walk reuse UniqueIDs already recorded as
                // descendants. If this throws, the result stays false and nothing is cached.
                ret = Accessible.IsAncestorOf(acc, CacheDescendant);
                _isDescendantCache[id] = ret;

                if (ret)
                {
                    _knownDescendants[id] = acc.UniqueID;
                }
            }
            catch
            {
            }
            return ret;
        }

        internal bool IsSelf(HWND hwnd, int idObject, int idChild)
        {
            var id = new AccessibleId(idObject, idChild);
            // Once _id is known the check is a pair comparison alone, so any other pair counts as
            // not self without resolving the object.
            if (_id.HasValue)
            {
                return id == _id;
            }
            if (Accessible2FromEvent(hwnd, idObject, idChild) is { } acc)
            {
                using (acc)
                {
                    return IsSelf(acc, id);
                }
            }
            return false;
        }

        private bool IsSelf(Accessible2 acc, AccessibleId id)
        {
            try
            {
                if (acc.UniqueID == Accessible.UniqueID)
                {
                    // Only the first matching pair is kept.
                    _id ??= id;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Finds the source's UniqueID in this order: the editor's own pair, known descendants,
        /// then resolving the object. Returns false with 0 only when resolution fails.
        /// </summary>
        private bool TryGetUniqueId(HWND hwnd, int idObject, int idChild, out int uniqueId)
        {
            var id = new AccessibleId(idObject, idChild);
            if (_id.HasValue && id == _id.Value)
            {
                uniqueId = Accessible.UniqueID;
                return true;
            }
            if (_knownDescendants.TryGetValue(id, out uniqueId))
            {
                return true;
            }
            if (Accessible2FromEvent(hwnd, idObject, idChild) is { } acc)
            {
                using (acc)
                {
                    uniqueId = acc.UniqueID;
                    return true;
                }
            }
            uniqueId = 0;
            return false;
        }



        private bool? CacheDescendant(int uniqueId)
        {
            // Returns true for a UniqueID already recorded as a descendant, and null rather than
            // false otherwise.
            return _knownDescendants.ContainsValue(uniqueId) ? true : null;
        }



        /// <summary>
        /// Value key for an event source's (object ID, child ID) pair, compared member by member,
        /// used by the caches above.
        /// </summary>
        private readonly struct AccessibleId : IEquatable<AccessibleId>
        {
            public AccessibleId(int ObjectId, int ChildId)
            {
                this.ObjectId = ObjectId;
                this.ChildId = ChildId;
            }

            public int ObjectId { get; init; }

            public int ChildId { get; init; }

            /// <summary>
            /// Formats as "AccessibleId { ObjectId = 4, ChildId = 0 }".
            /// </summary>
            public override string ToString()
            {
                var sb = new StringBuilder();
                sb.Append("AccessibleId");
                sb.Append(" { ");
                if (PrintMembers(sb))
                {
                    sb.Append(' ');
                }
                sb.Append('}');
                return sb.ToString();
            }
            private bool PrintMembers(StringBuilder builder)
            {
                builder.Append("ObjectId = ");
                builder.Append(ObjectId);
                builder.Append(", ChildId = ");
                builder.Append(ChildId);
                return true;
            }

            public static bool operator !=(AccessibleId left, AccessibleId right)
            {
                return !(left == right);
            }

            public static bool operator ==(AccessibleId left, AccessibleId right)
            {
                return left.Equals(right);
            }

            public override int GetHashCode()
            {
                // Both IDs feed the hash, so swapped pairs such as (1,2) and (2,1) hash
                // differently.
                return EqualityComparer<int>.Default.GetHashCode(ObjectId) * -1521134295 + EqualityComparer<int>.Default.GetHashCode(ChildId);
            }

            public override bool Equals(object obj)
            {
                return obj is AccessibleId objectChildPair && Equals(objectChildPair);
            }

            public bool Equals(AccessibleId other)
            {
                return EqualityComparer<int>.Default.Equals(ObjectId, other.ObjectId) &&
                       EqualityComparer<int>.Default.Equals(ChildId, other.ChildId);
            }

            /// <summary>
            /// Allows var (obj, child) = id.
            /// </summary>
            public void Deconstruct(out int ObjectId, out int ChildId)
            {
                ObjectId = this.ObjectId;
                ChildId = this.ChildId;
            }
        }
    }
}
