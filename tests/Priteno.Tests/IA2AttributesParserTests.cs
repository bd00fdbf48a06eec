using System.Collections.Generic;
using IA2Text;
using Xunit;

namespace Priteno.Tests
{
    public class IA2AttributesParserTests
    {
        [Fact]
        public void AttributesSplitAtUnescapedSemicolonsIntoNamesAndUnescapedValues()
        {
            var attributes = IA2AttributesParser.ParseAttributes(@"tag:p;class:a\;b;formula:x\:y=1;checkable;");

            Assert.Equal(new Dictionary<string, string>
            {
                ["tag"] = "p",
                ["class"] = "a;b",
                ["formula"] = "x:y=1",
                ["checkable"] = null,
            }, attributes);
        }
    }
}
