using System;
using System.Threading.Tasks;
using BrideDor;
using CalnoVex;
using ManagedOffice;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using MelmeFen.Utils;
using SyneDex.ManagedObjects;
using SyneDex.Ribbons;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SyneDex
{
    /// <summary>
    /// The add-in's entry class, which VSTO's designer generates (its callers: Globals.ThisAddIn,
    /// OutlookRibbon, OutlookAddIn.Initialize): the VSTO runtime creates it inside Outlook with Outlook's application and the
    /// add-in's task panes, asks it for the ribbon and raises Startup and Shutdown.
    /// </summary>
    public sealed partial class ThisAddIn : AddInBase
    {
        internal readonly Outlook.Application Application;
        internal readonly CustomTaskPaneCollection CustomTaskPanes;

        public ThisAddIn(Outlook.Application application, CustomTaskPaneCollection customTaskPanes)
        {
            Application = application;
            CustomTaskPanes = customTaskPanes;
            Globals.ThisAddIn = this;
            // Here, since Office asks for the ribbon before Startup, and CustomUIBuilder picks its XML by the Office version.
            OfficeVersion.Initialize(Application.Version, isOutlook: true);
            MelmeFen.PritenoConfig.Product = SyvaVo.PRITENOProduct.Outlook;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        internal bool HasShutdownStarted { get; private set; }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new OutlookRibbon();
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The WPF application object with the shared styles, which every window of the add-in names by key.
            BrideDor.Views.Controls.App.EnsureApp();
            OutlookApplication.SetCurrent(Application);
            OfficeEnvironment.MainThreadTaskRunner = TaskRunner.Instance;
            OfficeContext.Initialize();
            MelmeFen.Configuration.Configure();
            if (!PwaSettings.Instance.IsEnterprise)
                Task.Run(() => AppInsights.Initialize(PwaSettings.Instance.TelemetryAIKey, PwaSettings.Instance.MetricsAIKey, MelmeFen.PritenoConfig.AppDataFolderPath));
            OutlookAddIn.Current.Initialize(CustomTaskPanes);
            OutlookWindowManager.Current.Initialize(Application);
            Application.ItemSend += Application_ItemSend;
            // The feature toggles the ribbon and the analysis read, started from Outlook's message loop, where their changes come back.
            TaskRunner.Instance.BeginInvoke(() => FeatureToggleManager.Instance.Start(), true);
        }

        // The anger alert: a message whose tone AngryWordChecker finds angry is not sent unless the user says so.
        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            if (new AngryWordChecker().Check())
                Cancel = true;
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            HasShutdownStarted = true;
            Application.ItemSend -= Application_ItemSend;
            OutlookAddIn.Current.Dispose();
            AppInsights.Flush(true);
        }
    }
}
