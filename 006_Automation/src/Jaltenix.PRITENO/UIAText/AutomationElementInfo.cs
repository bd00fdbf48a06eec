/*
 * Wraps a UI Automation element and reads its cached properties on demand. Each property keeps its
 * first result in a nullable or reference field, and any failed read becomes a default value
 * instead of an exception. The extension class makes that possible: its wrappers catch failures
 * from UI Automation calls and return default, null or false. DocumentRange fetches the
 * whole-document range from the document's text pattern on every access. HighlightRange remembers
 * the text it covered when it was created, so it can test later whether that text is still there
 * and can shift itself while keeping its original length.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using PRITENOTextObjectModel;
using UIAutomationClient;

namespace UIAText
{
    public class AutomationElementInfo
    {
        public AutomationElementInfo(IUIAutomationElement element)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));

            // Not thread-safe. The pattern is fetched on the first TextPattern read, and a null
            // result is stored like any other value.
            _textPattern = new Lazy<IUIAutomationTextPattern>(GetTextPattern, false);
        }

        public IUIAutomationElement Element { get; }
        /// <summary>
        /// Cached* reads only work when the element was retrieved with a cache request that
        /// included the property; otherwise the read fails and string.Empty is stored, which is
        /// non-null and therefore kept.
        /// </summary>
        public string AutomationId => _automationId ??= Element.GetOrDefault(e => e.CachedAutomationId, string.Empty);

        public string ClassName => _className ??= Element.GetOrDefault(e => e.CachedClassName, string.Empty);

        /// <summary>
        /// For value types the nullable field holds the cache; the assignment expression yields
        /// int?, cast back to int. A failed read gives 0.
        /// </summary>
        public int ControlType => _controlType ?? (int)(_controlType = Element.GetOrDefault(e => e.CachedControlType));

        public string FrameworkId => _frameworkId ??= Element.GetOrDefault(e => e.CachedFrameworkId, string.Empty);

        public string ProviderDescription => _providerDescription ??= Element.GetOrDefault(e => e.CachedProviderDescription, string.Empty);

        /// <summary>
        /// The cached value is numeric, so Convert.ToBoolean turns any nonzero value into true; a
        /// failed read gives 0, which becomes false.
        /// </summary>
        public bool IsPassword => _isPassword ?? (bool)(_isPassword = Convert.ToBoolean(Element.GetOrDefault(e => e.CachedIsPassword)));

        public bool IsReadOnly => _isReadOnly ?? (bool)(_isReadOnly = GetIsReadOnly());

        public string Name => _name ??= Element.GetOrDefault(e => e.CachedName, string.Empty);

        /// <summary>
        /// A failed read stores IntPtr.Zero.
        /// </summary>
        public IntPtr NativeWindowHandle => _nativeWindowHandle ?? (IntPtr)(_nativeWindowHandle = Element.GetOrDefault(e => e.CachedNativeWindowHandle));

        /// <summary>
        /// A failed read stores an all-zero Rectangle.
        /// </summary>
        public Rectangle BoundingRectangle => _boundingRectangle ?? (Rectangle)(_boundingRectangle = Element.GetOrDefault(e => e.CachedBoundingRectangle.ToRectangle()));

        public int ProcessId => _processId ?? (int)(_processId = Element.GetOrDefault(e => e.CachedProcessId));

        /// <summary>
        /// GetRuntimeId is not wrapped, so its exceptions reach the caller; a null result is stored
        /// as an empty array, which makes HasRuntimeId false.
        /// </summary>
        public int[] RuntimeId => _runtimeId ??= Element.GetRuntimeId() ?? Array.Empty<int>();

        public IUIAutomationTextPattern TextPattern => _textPattern.Value;

        public bool HasRuntimeId => RuntimeId.Length > 0;

        public bool IsWordCommentEditor
        {
            get
            {
                // True only for an Edit control whose AutomationId starts with "cardEditor_" or
                // "postEditor_", compared ordinally and case-sensitively; Core runs only until the
                // field is set.
                bool Core() => ControlType == (int)UIA_ControlTypeIds.UIA_EditControlTypeId && !string.IsNullOrEmpty(AutomationId) &&
                               (AutomationId.StartsWith("cardEditor_", StringComparison.Ordinal) || AutomationId.StartsWith("postEditor_", StringComparison.Ordinal));

                return _isWordCommentEditor ?? (bool)(_isWordCommentEditor = Core());
            }
        }

        /// <summary>
        /// Returns null when the text pattern was not cached or the returned object is not a text
        /// pattern.
        /// </summary>
        private IUIAutomationTextPattern GetTextPattern() => Element.GetCachedPatternOrDefault<IUIAutomationTextPattern>((int)UIA_PatternIds.UIA_TextPatternId);

        /// <summary>
        /// &amp;&amp; binds tighter than ||: read-only if the value pattern is available and
        /// reports read-only, or else if the text pattern's whole document range carries a true
        /// read-only attribute. Reading TextPattern here forces the lazy fetch.
        /// </summary>
        private bool GetIsReadOnly() => Element.GetCachedPropertyValueOrDefault<bool>((int)UIA_PropertyIds.UIA_IsValuePatternAvailablePropertyId) && Element.GetCachedPropertyValueOrDefault<bool>((int)UIA_PropertyIds.UIA_ValueIsReadOnlyPropertyId) ||
                                                (TextPattern != null && TextPattern.DocumentRange.IsReadOnly());

        private string _automationId;
        private string _className;
        private int? _controlType;
        private string _frameworkId;
        private string _providerDescription;
        private bool? _isPassword;
        private bool? _isReadOnly;
        private string _name;
        private IntPtr? _nativeWindowHandle;
        private Rectangle? _boundingRectangle;
        private int? _processId;
        private int[] _runtimeId;
        private readonly Lazy<IUIAutomationTextPattern> _textPattern;
        private bool? _isWordCommentEditor;
    }

    /// <summary>
    /// Passes a null range to the base; the live range is always taken from the document's text
    /// pattern instead.
    /// </summary>
    internal class DocumentRange : UIARange
    {
        internal DocumentRange(UIADocument doc)
            : base(null, doc, "", true)
        { }

        /// <summary>
        /// Both the inner object and GetRange return a freshly fetched document range on every
        /// access.
        /// </summary>
        internal override IUIAutomationTextRange InnerObject => GetRange();

        protected override IUIAutomationTextRange GetRange() => Document.TextPattern.DocumentRange;
    }

    internal class HighlightRange : TrackedRange
    {
        /// <summary>
        /// originalText is the text the range held at creation; paraStartOffset adjusts
        /// GetStartRelativeToParagraphCore; isVolatile makes IsValid always true.
        /// </summary>
        internal HighlightRange(IUIAutomationTextRange range, UIADocument doc, string originalText, int paraStartOffset, bool isVolatile = false) : base(range, doc)
        {
            OriginalText = originalText;
            ParaStartOffset = paraStartOffset;
            IsVolatile = isVolatile;
        }

        /// <summary>
        /// Determines whether tracking this highlight is still valid
        /// </summary>
        [UIAOperation]
        public bool IsValid => GetIsValid();

        /// <summary>
        /// GetText(-1) reads the full range text with no length limit, so any edit inside the range
        /// makes it invalid.
        /// </summary>
        protected virtual bool IsValidCore() => InnerObject.GetText(-1) == OriginalText;
        public override bool ShouldTrack => Application.ShouldTrackHighlights;
        /// <summary>
        /// Moves the range by offset characters and then re-extends its end to OriginalLength.
        /// Returns false when the full length cannot be restored.
        /// </summary>
        protected override bool TryShiftCore(int offset)
        {
            if (CanGetDistanceBetweenEndpoints)
            {
                using (var content = Document.Content)
                {
                    // For a backward shift whose start lies past the end of the document content,
                    // the range is rebuilt in one move and reported as shifted without checking
                    // its length.
                    if (offset < 0 && CompareEndpoints(RangeEndpoint.Start, content, RangeEndpoint.End) > 0)
                    {
                        InnerObject.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                        MoveInternal(offset);
                        MoveEndInternal(OriginalLength);
                        return true;
                    }

                    // move start as far as needed
                    var initialStart = Start;
                    // The start is moved by repeated calls until the measured distance equals
                    // offset or a call makes no progress. Example: offset 5, first move covers 3,
                    // then the loop asks for 2 more.
                    InnerObject.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                    MoveInternal(offset);
                    var moved = Start - initialStart;
                    while (moved != offset)
                    {
                        if (MoveInternal(offset - moved) == 0)
                            break;

                        moved = Start - initialStart;
                    }

                    // restore original length
                    var end = MoveEndInternal(OriginalLength);
                    // Fails when the document ends before the original length can be covered
                    // again.
                    if (end != OriginalLength)
                        return false;
                }
            }
            else
            {
                // Without endpoint distances there is no measuring, so a single character move is
                // made with no retry.
                InnerObject.Collapse(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                InnerObject.Move(TextUnit.TextUnit_Character, offset);

                var end = MoveEndInternal(OriginalLength);
                if (end != OriginalLength)
                    return false;
            }

            return true;
        }

        protected override int GetStartRelativeToParagraphCore()
        {
            var result = base.GetStartRelativeToParagraphCore();

            if (CanGetDistanceBetweenEndpoints)
            {
                // Subtracts nothing when ParaStartOffset is 0 and exactly 1 when it is any
                // positive value.
                result -= Math.Min(ParaStartOffset, 1);
            }

            return result;
        }

        protected int OriginalLength => OriginalText.Length;
        protected string OriginalText { get; }
        protected int ParaStartOffset { get; }
        protected bool IsVolatile { get; }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool GetIsValid()
        {
            // A highlight with no recorded text, or a volatile one, is always treated as valid;
            // any exception while checking counts as invalid.
            if (OriginalText == null || IsVolatile)
                return true;

            try
            {
                return IsValidCore();
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Every wrapper catches exceptions from the UI Automation call and returns a default, null or
    /// false instead.
    /// </summary>
    public static class NativeUIAExtensions
    {
        public static T GetCachedPropertyValueOrDefault<T>(this IUIAutomationElement element, int propertyId)
        {
            try
            {
                // A failed cast is also caught, so a property whose value has another type yields
                // default(T).
                return (T)element.GetCachedPropertyValue(propertyId);
            }
            catch
            {
                return default;
            }
        }

        public static T GetCurrentPropertyValueOrDefault<T>(this IUIAutomationElement element, int propertyId)
        {
            try
            {
                return (T)element.GetCurrentPropertyValue(propertyId);
            }
            catch
            {
                return default;
            }
        }

        public static T GetCurrentPatternOrDefault<T>(this IUIAutomationElement element, int patternId) where T : class
        {
            try
            {
                // A pattern object that is not of type T gives null through the as operator.
                return element.GetCurrentPattern(patternId) as T;
            }
            catch
            {
                return default;
            }
        }

        public static T GetCachedPatternOrDefault<T>(this IUIAutomationElement element, int patternId) where T : class
        {
            try
            {
                return element.GetCachedPattern(patternId) as T;
            }
            catch
            {
                return default;
            }
        }

        /// <summary>
        /// Unlike GetOrDefault, this lets the caller tell a failed read apart from a real default
        /// value.
        /// </summary>
        public static bool TryGetValue<T>(this IUIAutomationElement element, Func<IUIAutomationElement, T> getter, out T value)
        {
            try
            {
                value = getter(element);
                return true;
            }
            catch
            {
                value = default;
                return false;
            }
        }

        public static T GetOrDefault<T>(this IUIAutomationElement element, Func<IUIAutomationElement, T> getter, T defaultValue = default)
        {
            try
            {
                return getter(element);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Uses the live (Current) process id rather than the cached one; a zero id or any failure
        /// means unavailable.
        /// </summary>
        public static bool IsAvailable(this IUIAutomationElement element)
        {
            try
            {
                return element.CurrentProcessId != 0;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsReadOnly(this IUIAutomationTextRange range)
        {
            // Note: Checking that the attribute is present and thus editability unsupported is insufficient. The attribute can be supported but read-only is false
            // (observed on the title slide read-only text in PowerPoint)
            return range.TryGetAttributeValue((int)UIA_TextAttributeIds.UIA_IsReadOnlyAttributeId, out bool value) && value;
        }

        public static bool TryRemoveAutomationEventHandler(this IUIAutomation uia, int eventId, IUIAutomationElement element, IUIAutomationEventHandler handler)
        {
            try
            {
                // Removal failures are reported as false instead of being thrown.
                uia.RemoveAutomationEventHandler(eventId, element, handler);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryRemovePropertyChangedEventHandler(this IUIAutomation uia, IUIAutomationElement element, IUIAutomationPropertyChangedEventHandler handler)
        {
            try
            {
                uia.RemovePropertyChangedEventHandler(element, handler);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static IUIAutomationCacheRequest CreateCacheRequestWithElementModeNone(this IUIAutomation uia)
        {
            var cacheRequest = uia.CreateCacheRequest();
            // With element mode None, the returned elements carry only cached data and no live
            // element reference.
            cacheRequest.AutomationElementMode = AutomationElementMode.AutomationElementMode_None;
            return cacheRequest;
        }

        public static IUIAutomationElement TryNormalizeElement(this IUIAutomationTreeWalker walker, IUIAutomationElement element)
        {
            try
            {
                // Only COMException is caught here; any other exception reaches the caller.
                return walker.NormalizeElement(element);
            }
            catch (System.Runtime.InteropServices.COMException) 
            {
                // If we're not looped back to the element and it is disconnected from its parent (moved to recycle bin), XML errors will occur
                // "The name has a prefix ('BOUNDSRECT') that does not correspond to a namespace."
                return null;
            }
        }

        public static IUIAutomationElement TryNormalizeElementBuildCache(this IUIAutomationTreeWalker walker, IUIAutomationElement element, IUIAutomationCacheRequest cacheRequest)
        {
            try
            {
                return walker.NormalizeElementBuildCache(element, cacheRequest);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // If we're not looped back to the element and it is disconnected from its parent (moved to recycle bin), XML errors will occur
                // "The name has a prefix ('BOUNDSRECT') that does not correspond to a namespace."
                return null;
            }
        }

        /// <summary>
        /// FromLTRB converts edges to a position and a size, e.g. left 10, top 20, right 110,
        /// bottom 70 gives width 100 and height 50.
        /// </summary>
        public static Rectangle ToRectangle(this tagRECT rect) => Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);

        internal static bool TryGetAttributeValue<T>(this IUIAutomationTextRange range, int attribute, out T value)
        {
            try
            {
                // A value that is not a T, or a failed call, leaves value at default and returns
                // false.
                if (range.GetAttributeValue(attribute) is T t)
                {
                    value = t;
                    return true;
                }
            }
            catch { }
            value = default;
            return false;
        }
    }
}
