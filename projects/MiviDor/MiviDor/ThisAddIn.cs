using System;
using System.Threading.Tasks;
using BrideDor;
using BrideDor.StoryEdit;
using CalnoVex;
using ManagedOffice;
using MelmeFen.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using MiviDor.MainRibbons;
using Application = Microsoft.Office.Interop.Word.Application;

namespace MiviDor
{
    // The add-in's entry class, which VSTO loads (MethodInfos names its ThisAddIn_Startup and
    // ThisAddIn_Shutdown; Globals.ThisAddIn's Application and HasShutdownStarted are called). Its start-up does what the code
    // expects at start and nothing else calls: the Office version, the current application, the theme watcher, the main
    // thread's task runner and the Office services (MelmeFen.Configuration) set up; telemetry started, as the desktop's App does;
    // WordAddIn and DocumentWindowManager initialized over Word's events; the report-ready checks and the feature toggles that
    // WordRibbon follows turned on; the ribbon WordRibbon. ModuleInitializer has already run on loading the assembly.
    public sealed partial class ThisAddIn : AddInBase
    {
        // What VSTO's generated ThisAddIn.Designer.cs holds, from the host: Word's Application and the add-in's task panes.
        internal Application Application;
        internal CustomTaskPaneCollection CustomTaskPanes;

        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, Application application, CustomTaskPaneCollection customTaskPanes)
        {
            Globals.Factory = factory;
            Application = application;
            CustomTaskPanes = customTaskPanes;
            Globals.ThisAddIn = this;
            // Here, since Office asks for the ribbon before Startup, and WordRibbon.GetCustomUI reads the Office version.
            OfficeVersion.Initialize(Application.Version);
            MelmeFen.PritenoConfig.Product = SyvaVo.PRITENOProduct.Word;

            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        // Set once Word unloads the add-in: the ribbon stops invalidating its controls.
        public bool HasShutdownStarted { get; private set; }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The WPF application object with the shared styles, which every window of the add-in names by key.
            BrideDor.Views.Controls.App.EnsureApp();
            ManagedApplication.SetCurrent(Application);
            OfficeEnvironment.MainThreadTaskRunner = TaskRunner.Instance;
            OfficeContext.Initialize();
            MelmeFen.Configuration.Configure();
            if (!PwaSettings.Instance.IsEnterprise)
                Task.Run(() => AppInsights.Initialize(PwaSettings.Instance.TelemetryAIKey, PwaSettings.Instance.MetricsAIKey, MelmeFen.PritenoConfig.AppDataFolderPath));

            WordAddIn.Current.Initialize(CustomTaskPanes, Application);
            DocumentWindowManager.Current.Initialize(Application);
            // From Word's message loop, where the service captures the context it raises the ribbon's report-ready events on.
            TaskRunner.Instance.BeginInvoke(() => ReportNotificationService.Instance.AutoCheck = true, true);
            // The feature toggles the ribbon and the analysis read, whose changes come back on Word's message loop.
            TaskRunner.Instance.BeginInvoke(() => FeatureToggleManager.Instance.Start(), true);
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            HasShutdownStarted = true;
            DocumentWindowManager.Current.Dispose();
            WordAddIn.Current.Dispose();
            AppInsights.Flush(true);
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new WordRibbon();
        }
    }
}
