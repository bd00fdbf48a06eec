/*
 * Wraps an Accessible2 object and caches each value it reads from it, so repeated queries reach
 * the underlying accessible only once. Every property is fetched lazily on first access and kept
 * for the life of the wrapper, so later changes in the live object are not seen. Attributes come
 * from parsing the raw attribute string with IA2AttributesParser. The class list is derived from
 * the "class" attribute, and the framework is inferred from the hosting application's toolkit and
 * app names.
 */
using IAccessible2Lib;
using ManagedIAccessible2;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IA2Text;

public partial class Accessible2Info
{
    private readonly Accessible2 _acc;
    private int? _uniqueID;
    private string _name;
    private int? _role;
    private int? _accState;
    private int? _states;
    private Rectangle? _location;
    private nint? _windowHandle;
    private int? _indexInParent;
    private IA2Framework? _framework;
    private Dictionary<string, string> _attributes;
    private string[] _classList;

    public Accessible2Info(Accessible2 accessible)
    {
        _acc = accessible ?? throw new ArgumentNullException(nameof(accessible));
    }

    public Accessible2 Accessible => _acc;

    public int UniqueID => _uniqueID ??= _acc.UniqueID;
    /// <summary>
    /// A null name is stored as an empty string, so the cache counts as filled and GetName is not
    /// called again.
    /// </summary>
    public string Name => _name ??= _acc.GetName() ?? string.Empty;
    public int Role => _role ??= _acc.Role;
    /// <summary>
    /// GetState may return no value; that case is cached as 0, so every HasState(AccessibleStates)
    /// check then returns false for nonzero flags.
    /// </summary>
    public int State => _accState ??= _acc.GetState().GetValueOrDefault();
    public int States => _states ??= _acc.States;
    public Rectangle Location => _location ??= _acc.GetLocation();
    public nint WindowHandle => _windowHandle ??= _acc.WindowHandle;
    public int IndexInParent => _indexInParent ??= _acc.IndexInParent;
    public IA2Framework Framework => _framework ??= DetermineFramework();

    public Dictionary<string, string> Attributes => _attributes ?? (_attributes = IA2AttributesParser.ParseAttributes(_acc.Attributes));
    public string[] ClassList => _classList ?? (_classList = ParseClass());

    /// <summary>
    /// All bits of the flag must be set, not just one of them.
    /// </summary>
    public bool HasState(AccessibleStates state) => (State & (int)state) == (int)state;
    public bool HasState(IA2States state) => (States & (int)state) == (int)state;

    public string GetAttribute(string name)
    {
        // A missing key leaves value null, so callers get null rather than an exception.
        Attributes.TryGetValue(name, out string value);
        return value;
    }

    /// <summary>
    /// The match ignores case; a missing "tag" attribute yields false.
    /// </summary>
    public bool IsTag(string tag) => GetAttribute("tag")?.Equals(tag, StringComparison.OrdinalIgnoreCase) == true;
    public bool HasClass(string classname) => ClassList.Contains(classname, StringComparer.Ordinal);

    /// <summary>
    /// The toolkit name is checked before the app name, so a Chrome or Gecko toolkit wins over any
    /// app name.
    /// </summary>
    private IA2Framework DetermineFramework()
    {
        using AccessibleApplication application = _acc.Application;
        if (application != null)
        {
            switch (application.ToolkitName)
            {
                case "Chrome":
                    return IA2Framework.Chrome;
                case "Gecko":
                    return IA2Framework.Gecko;
            }
            switch (application.AppName)
            {
                case "Hannover":
                case "LibreOffice":
                    return IA2Framework.LibreOffice;
            }
        }
        return IA2Framework.Unknown;
    }

    private string[] ParseClass()
    {
        string className = GetAttribute("class");
        if (string.IsNullOrWhiteSpace(className))
        {
            return Array.Empty<string>();
        }
        // Splits on single spaces only, so "a  b" yields "a", "", "b".
        return className.Split(' ');
    }
}
