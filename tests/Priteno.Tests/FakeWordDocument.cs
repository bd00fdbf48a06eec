using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ManagedOffice;
using Microsoft.Office.Interop.Word;

namespace Priteno.Tests
{
    /// <summary>
    /// A made-up Word document, for the tests of the Office text rules: its text (paragraphs end in '\r', as in Word), which a
    /// test may change. The Word stand-in's Document is a COM interface, so the document and its ranges are transparent proxies
    /// that answer the calls the code makes by name: a range's text, ends and document, and as its paragraphs the one paragraph
    /// its start is in. Other calls throw.
    /// </summary>
    internal class FakeWordDocument : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
    {
        private readonly FakeWordDocument _doc;
        private string _text;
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

        public string Text { set => _text = value; }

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
                    result = call.Args[0] is int start
                        ? new FakeWordDocument(Doc, start, (int)call.Args[1]).GetTransparentProxy()
                        : new FakeWordDocument(Doc, 0, Doc._text.Length).GetTransparentProxy();
                    break;
                case "get_Document":
                    result = Doc.GetTransparentProxy();
                    break;
                case "get_Start":
                    result = _start;
                    break;
                case "get_End":
                    result = _end;
                    break;
                case "get_Paragraphs":
                    var paragraphEnd = Doc._text.IndexOf('\r', _start);
                    result = new FakeWordDocument(Doc, _start == 0 ? 0 : Doc._text.LastIndexOf('\r', _start - 1) + 1,
                        paragraphEnd < 0 ? Doc._text.Length : paragraphEnd + 1).GetTransparentProxy();
                    break;
                case "get_Count":
                    result = 1;
                    break;
                case "get_First":
                case "get_Range":
                    result = GetTransparentProxy();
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
