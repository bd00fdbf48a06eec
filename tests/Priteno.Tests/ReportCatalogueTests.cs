using System;
using System.Linq;
using System.Reflection;
using SyvaVo;
using Xunit;

namespace Priteno.Tests
{
    public class ReportCatalogueTests
    {
        [Fact]
        public void EveryReportHasItsNameAndDescriptionFromTheSharedStrings()
        {
            var reports = LoadableTypes()
                .Where(t => t.Namespace == "SyvaVo" && typeof(PritenoReport).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (PritenoReport)Activator.CreateInstance(t))
                .ToList();

            Assert.True(reports.Count > 20);
            Assert.All(reports, r => Assert.False(string.IsNullOrEmpty(r.DisplayName), r.Name));
            Assert.All(reports, r => Assert.False(string.IsNullOrEmpty(r.Description), r.Name));
            Assert.Equal("Sensory Report", new SensoryReport().DisplayName);
        }

        // Mono's WindowsBase lacks some WPF types that a few classes of the assembly use; those don't load here.
        private static Type[] LoadableTypes()
        {
            try
            {
                return typeof(PritenoReport).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
