using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using BrideDor;
using MelmeFen;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using Word = Microsoft.Office.Interop.Word;

namespace Priteno.Tests
{
    [Collection(TestDataFolder.SettingsFile)]
    public class AddInStartTests
    {
        // Sets the settings folder to the test run's before the settings are first read.
        private readonly string Folder = TestDataFolder.Path;

        [Fact]
        public void EachAddInsStartSetsItsProductWhichHasATelemetryKey()
        {
            var product = PritenoConfig.Product;
            try
            {
                new MiviDor.ThisAddIn(null, Host<Word.Application>(), null);
                Assert.True(PritenoConfig.IsWord && PritenoConfig.IsOffice);
                Assert.NotNull(PritenoSettings.Instance.TelemetryAIKey);

                new SyneDex.ThisAddIn(Host<Outlook.Application>(), null);
                Assert.True(PritenoConfig.IsOutlook && PritenoConfig.IsOffice);
                Assert.NotNull(PritenoSettings.Instance.TelemetryAIKey);
            }
            finally
            {
                PritenoConfig.Product = product;
            }
        }

        // Word's or Outlook's application as the add-in's constructor sees it: only its version is asked for.
        private static T Host<T>() => (T)new FakeHost().GetTransparentProxy();

        private sealed class FakeHost : RealProxy, IRemotingTypeInfo
        {
            public FakeHost() : base(typeof(MarshalByRefObject))
            {
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o) => true;

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return call.MethodName == "get_Version"
                    ? new ReturnMessage("16.0.0.0", null, 0, call.LogicalCallContext, call)
                    : new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }
}
