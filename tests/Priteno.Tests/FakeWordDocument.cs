using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ManagedOffice;
using Microsoft.Office.Interop.Word;

namespace Priteno.Tests
{
    /// <summary>
    /// A made-up Word document, for the tests of the Office text rules: its text (paragraphs end in '\r', as in Word). The Word
    /// stand-in's Document is a COM interface, so the document and its ranges are transparent proxies that answer the calls the
    /// code makes by name. Other calls throw.
    /// </summary>
    internal class FakeWordDocument : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
    {
        private readonly FakeWordDocument _doc;
        private readonly string _text;
        private readonly int _start, _end;

        public FakeWordDocument(string text) : this(null, 0, text.Length)
        {
            _text = text;
        }

        private FakeWordDocument(FakeWordDocument doc, int start, int end) : base(typeof(MarshalByRefObject))
        {
            _doc = doc;
            _start = start;
            _end = end;
        }

        public ManagedDocument Document => new ManagedDocument((Document)GetTransparentProxy());

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o) => fromType.Namespace == "Microsoft.Office.Interop.Word";

        private FakeWordDocument Doc => _doc ?? this;

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result;
            switch (call.MethodName)
            {
                case "Range":
                    result = new FakeWordDocument(Doc, (int)call.Args[0], (int)call.Args[1]).GetTransparentProxy();
                    break;
                case "get_Text":
                    result = Doc._text.Substring(_start, _end - _start);
                    break;
                default:
                    return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }
}
