using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using AutomationCommon;
using IA2Text;
using ManagedIAccessible2;

namespace Priteno.Tests
{
    /// <summary>
    /// A made-up IAccessible2 text object, for the tests of the IA2 text model. IAccessible2Lib's interfaces are embedded
    /// interop types that the tests cannot name, so the object is a transparent proxy that answers their calls by name:
    /// its text, role, name and attributes, and each '\uFFFC' in the text stands for the next of its links (IAccessibleHypertext). Other calls throw.
    /// </summary>
    internal class FakeAccessibleText : RealProxy, IRemotingTypeInfo
    {
        private readonly string _text;
        private readonly int _role;
        private readonly FakeAccessibleText[] _links;

        public FakeAccessibleText(string text, int role = 0, params FakeAccessibleText[] links)
            : base(typeof(MarshalByRefObject))
        {
            _text = text;
            _role = role;
            _links = links;
        }

        public AccessibleText Accessible => (AccessibleText)typeof(AccessibleText).GetConstructors()[0].Invoke(new[] { GetTransparentProxy() });

        public string TypeName { get; set; }

        /// <summary>The object's IAccessible2 attributes ("tag:div;class:a b;").</summary>
        public string Attributes { get; set; }

        /// <summary>The object's accessible name.</summary>
        public string Name { get; set; }

        public bool CanCastTo(Type fromType, object o) => fromType.Namespace == "IAccessible2Lib" || fromType.Namespace == "Accessibility";

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result;
            switch (call.MethodName)
            {
                case "get_text":
                    var start = (int)call.Args[0];
                    var end = (int)call.Args[1];
                    result = _text.Substring(start, (end == -1 ? _text.Length : end) - start);
                    break;
                case "get_nCharacters":
                    result = _text.Length;
                    break;
                case "role":
                    result = _role;
                    break;
                case "get_attributes":
                    result = Attributes;
                    break;
                case "get_accName":
                    result = Name;
                    break;
                case "get_nHyperlinks":
                    result = _links.Length;
                    break;
                case "get_hyperlinkIndex":
                    result = _text.Take((int)call.Args[0]).Count(c => c == '\uFFFC');
                    break;
                case "get_hyperlink":
                    result = _links[(int)call.Args[0]].GetTransparentProxy();
                    break;
                default:
                    return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>
        /// A paragraph of a Chrome document over this object. IA2Object's constructor checks the automation thread (a
        /// WorkerThread, which Mono cannot load: it names DispatcherPriorityAwaitable) and IA2Document's hooks Win32 events, so
        /// the paragraph, document and application are made without their constructors, with the fields the text model reads.
        /// </summary>
        public IA2Paragraph Paragraph(bool isListItem = false, EditorApp app = EditorApp.CHROME, EditorType type = EditorType.Chrome)
        {
            var process = (ProcessInfo)typeof(ProcessInfo).GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)[0]
                .Invoke(new object[] { 1, "chrome", "chrome.exe", null, null });
            var application = Make<IA2Application>(typeof(IA2Application).Assembly.GetType("IA2Text.ChromeApplication"),
                ("<EditorInfo>k__BackingField", new EditorInfo(type, app, "Chrome", process)));
            var document = Make<IA2Document>(typeof(IA2Application).Assembly.GetType("IA2Text.ChromeDocument"),
                ("<Application>k__BackingField", application));
            return Make<IA2Paragraph>(typeof(IA2Paragraph),
                ("<Accessible>k__BackingField", Accessible), ("<Document>k__BackingField", document), ("_isListItem", isListItem));
        }

        private static T Make<T>(Type type, params (string Field, object Value)[] fields)
        {
            var obj = FormatterServices.GetUninitializedObject(type);
            foreach (var (field, value) in fields)
            {
                typeof(T).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(obj, value);
            }
            return (T)obj;
        }
    }
}
