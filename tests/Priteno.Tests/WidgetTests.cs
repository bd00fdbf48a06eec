using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using AutomationCommon;
using Xunit;
using ZallaFen.Settings;
using ZallaFen.Widget;

namespace Priteno.Tests
{
    /// <summary>The desktop widget as its default style (Themes/Generic.xaml) sizes it.</summary>
    public class WidgetTests
    {
        private class FakePerAppSettings : IPerAppSettings
        {
            public PerAppSetting Setting { get; } = new PerAppSetting();

            public PerAppSetting Get(ProcessInfo process) => Setting;

            public void Update(ProcessInfo process, Action<PerAppSetting> update) => update(Setting);
        }

        /// <summary>The Width the widget's default style gives it (Widget builds its placement size from it).</summary>
        private static double StyledWidgetWidth()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "Priteno.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }

            XNamespace wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            var style = XDocument.Load(Path.Combine(folder, "projects", "ZallaFen", "Themes", "Generic.xaml")).Root
                .Elements(wpf + "Style").First(s => (string)s.Attribute("TargetType") == "{x:Type local:Widget}");
            var width = style.Elements(wpf + "Setter").Single(s => (string)s.Attribute("Property") == "Width");
            return double.Parse((string)width.Attribute("Value"), System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ADroppedWidgetSavesWhereItSnappedInItsWindow()
        {
            var width = StyledWidgetWidth();
            var settings = new FakePerAppSettings();
            var manager = new WidgetPlacementManager(new ProcessInfo(1, "notepad", "", null), settings);
            manager.Initialize(new Size(width, width), new Size(1040, 640));

            // Dragged from its first place (the right edge, half-way down) to near the left edge.
            manager.HandleMouseDown(new Point(1020, 320));
            manager.HandleMouseMove(new Point(1000, 320));
            manager.HandleMouseMove(new Point(30, 320));
            manager.HandleMouseUp();

            var saved = settings.Setting.WidgetPlacement.Value;
            Assert.True(saved.IsValid);
            Assert.Equal(new RelativeWidgetPlacement(new Point(0, 0.5), System.Windows.Controls.Dock.Left), saved);
        }
    }
}
