using System;
using System.Linq;
using SyvaVo;
using Xunit;

namespace Priteno.Tests
{
    public class ReportCatalogueTests
    {
        [Fact]
        public void EveryReportHasItsNameAndDescriptionFromTheSharedStrings()
        {
            var reports = typeof(PritenoReport).Assembly.GetTypes()
                .Where(t => typeof(PritenoReport).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (PritenoReport)Activator.CreateInstance(t))
                .ToList();

            Assert.True(reports.Count > 20);
            Assert.All(reports, r => Assert.False(string.IsNullOrEmpty(r.DisplayName), r.Name));
            Assert.All(reports, r => Assert.False(string.IsNullOrEmpty(r.Description), r.Name));
            Assert.Equal("Sensory Report", new SensoryReport().DisplayName);
        }
    }
}
