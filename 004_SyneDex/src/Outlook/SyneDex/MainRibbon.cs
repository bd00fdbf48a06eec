namespace SyneDex
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Core;
    using MelmeFen.Utils;
    using Microsoft.Office.Tools.Ribbon;
    using System.Threading.Tasks;
    using BrideDor;
    using BrideDor.ApplicationShared;
    using EvleLio.Common.MainRibbonMnu;
    using log4net;
    using Properties;

    public partial class MainRibbon : PritenoRibbonBase
    {
        static MainRibbon()
        {
            _log = LogManager.GetLogger("MainRibbon");
            _summary2nWin = null;
            _winWordCloud = null;
        }

        private void MainRibbon_Close1(object sender, EventArgs e)
        {
        }

        private void SetUICulture()
        {
        }

        private void RealtimeStopped(object sender, EventArgs e)
        {
            _realtimeButton.Label = "Start Realtime";
            _realtimeButton.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            _realtimeButtonTabHome.Label = "Start Realtime";
            _realtimeButtonTabHome.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            SwitchRealtimeIcon(false);
        }

        private void RealtimeStarted(object sender, EventArgs e)
        {
            _realtimeButton.Label = "Stop Realtime";
            _realtimeButton.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";
            _realtimeButtonTabHome.Label = "Stop Realtime";
            _realtimeButtonTabHome.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";
            SwitchRealtimeIcon(true);
        }

        private void ApplyEnterpriseChanges()
        {
            if (!PritenoSettings.Instance.IsEnterprise) return;
            if (!mainTab.Label.EndsWith(" Enterprise")) mainTab.Label += " Enterprise";
            mainPRITENOGroup.Items.OfType<RibbonButton>()
           .Single(i => i.Label == "Word Cloud").Visible = false;
            mainPRITENOGroup.Items.OfType<RibbonButton>()
         .Single(i => i.Label == "Feedback").Visible = false;
        }

        private String GetUiCulture()
        {
            return "en-US";
        }

        public void SwitchRealtimeIcon(bool on)
        {
            _realtimeButton.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
            _realtimeButtonTabHome.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
        }

        private void MainRibbon_AfterWrite()
        {
            try
            {
                TaskRunner.Instance.RunInWordMainThreadAsync(() =>
                {
                }, false);
            }
            catch (Exception ex)
            {
                ExceptionUtils.LogException(ex);
            }
        }
        
        private void MainRibbon_Write(ref bool Cancel)
        {
            try
            {
                Task t = Task.Factory.StartNewWithPersistedCulture(() =>
                {
                });
                System.Windows.Forms.Application.DoEvents();
                t.Wait();
            }
            catch (Exception ex)
            {
                ExceptionUtils.LogException(ex, "Document before save");
            }
        }

        private void MainRibbon_Send(ref bool Cancel)
        {
            try
            {
                AddInShared.ClearAllHighlights();
                AddInShared.CloseCurrent();
            }
            catch (Exception ex)
            {
                ExceptionUtils.LogException(ex);
            }
        }

        private void CbRealtime(object sender, RibbonControlEventArgs e)
        {
            AddInShared.ToggleRealtime();
        }

        private RibbonButton CreateRealtimeButton(int i)
        {
            RibbonButton btn = Factory.CreateRibbonButton();
            btn.Label = "Start Realtime";
            btn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            btn.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
            btn.ShowImage = true;
            btn.Name = "btname" + i;
            btn.Image = MainRibbonMenuUtil.LoadImageFromResource("realtime_off.png");
            btn.Click += CbRealtime;
            return btn;
        }


        private void AddRealtimeButtonToHomeTab()
        {
            MyTabHome = this.Factory.CreateRibbonTab();
            MyTabHome.SuspendLayout();
            MyTabHome.ControlId.ControlIdType = RibbonControlIdType.Office;
            MyTabHome.ControlId.OfficeId = "TabMail";

            _groupHomePriteno = this.Factory.CreateRibbonGroup();
            _groupHomePriteno.Label = "TelroRia";
            _groupHomePriteno.Name = "_groupHomePriteno";

            _realtimeButtonTabHome = CreateRealtimeButton(2000);
            _groupHomePriteno.Items.Add(_realtimeButtonTabHome);

            MyTabHome.Groups.Add(_groupHomePriteno);
            MyTabHome.Name = "Home";

            Tabs.Add(MyTabHome);
            MyTabHome.ResumeLayout(false);
            MyTabHome.PerformLayout();
        }


        private void AddCustomButtons()
        {
            var dynMenuItems = MainRibbonMenuUtil.GetDynMenuItems(PritenoSettings.Instance.IsEnterprise, PritenoSettings.Instance.ShowFinancialReport);

            int btNumber = 0;


            if (AddInBase<object>.ShowRealtime)
            {
                _realtimeButton = CreateRealtimeButton(2000);

                _groupCore.Items.Add(_realtimeButton);
                _realtimeButtonTabHome = _realtimeButton;
            }


            foreach (var item in dynMenuItems)
            {
                RibbonButton btn = Factory.CreateRibbonButton();
                GetRibbonGroup(item.group).Items.Add(btn);
                string image = (item.id == "realtime" ? "grammar" : item.id) + ".png";
                btn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
                btn.Image = MainRibbonMenuUtil.LoadImageFromResource(image);
                btn.Label = item.name;
                btn.Name = "btname" + btNumber++;
                btn.SuperTip = item.title;
                btn.ShowImage = true;
                btn.Tag = item.id;
                btn.Click += CbDynamicButtons;
                btn.KeyTip = item.hotkey.ToUpper();
            }

            // add wordcloud button
            RibbonButton wcbtn = Factory.CreateRibbonButton();
            mainPRITENOGroup.Items.Add(wcbtn);
            wcbtn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            wcbtn.Image = MainRibbonMenuUtil.LoadImageFromResource("wordcloud.png");
            wcbtn.Label = "Word Cloud";
            wcbtn.Name = "btname" + btNumber++;
            wcbtn.SuperTip = "Word Cloud";
            wcbtn.ShowImage = true;
            wcbtn.Click += CbWordCloud;
            wcbtn.KeyTip = "C1";


            RibbonSeparator sep1 = Factory.CreateRibbonSeparator();
            mainPRITENOGroup.Items.Add(sep1);

            // add settings button
            RibbonButton sbtn = Factory.CreateRibbonButton();
            mainPRITENOGroup.Items.Add(sbtn);
            sbtn.Label = "Settings";
            sbtn.Name = "btname" + btNumber++;
            sbtn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            sbtn.SuperTip = "Settings";
            sbtn.ShowImage = true;
            sbtn.Image = MainRibbonMenuUtil.LoadImageFromResource("cog.png");
            sbtn.Click += CbSettings;
            sbtn.KeyTip = "S1";

            sep1 = Factory.CreateRibbonSeparator();
            mainPRITENOGroup.Items.Add(sep1);


            // add feedback button
            RibbonButton fbtn = Factory.CreateRibbonButton();
            mainPRITENOGroup.Items.Add(fbtn);
            fbtn.Label = "Feedback";
            fbtn.Name = "btname" + btNumber++;
            fbtn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            fbtn.SuperTip = "Feedback";
            fbtn.ShowImage = true;
            fbtn.Image = MainRibbonMenuUtil.LoadImageFromResource("feedback.png");
            fbtn.Click += CbFeedback;
            fbtn.KeyTip = "";

            sep1 = Factory.CreateRibbonSeparator();
            mainPRITENOGroup.Items.Add(sep1);

            // add clear button
            RibbonButton clbtn = Factory.CreateRibbonButton();
            mainPRITENOGroup.Items.Add(clbtn);
            clbtn.Label = "Clear";
            clbtn.Name = "btname" + btNumber++;
            clbtn.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
            clbtn.SuperTip = "Clear Highlights";
            clbtn.ShowImage = true;
            clbtn.Image = MainRibbonMenuUtil.LoadImageFromResource("clearhighlights.png");
            clbtn.Click += CbClearHighlighs;
            clbtn.KeyTip = "";

        }

        private void CbClearHighlighs(object sender, RibbonControlEventArgs e)
        {
            AddInShared.ClearAllHighlights();
        }

        private string GetImgPath(string v)
        {
            try
            {
                string iconPath = System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase), v);

                string prefix = @"file:";
                if (iconPath.StartsWith(prefix))
                {
                    iconPath = iconPath.Substring(prefix.Length + 1);
                }
                return iconPath;
            }
            catch (Exception ex)
            {
                ExceptionUtils.LogException(ex);
            }

            return "";
        }

        private void CbWordCloud(object sender, RibbonControlEventArgs e)
        {
            AddInShared.RunWordCloud();
        }

        private void CbFeedback(object sender, RibbonControlEventArgs e)
        {
            System.Diagnostics.Process.Start(Settings.Default.FeedbackUrl  ?? "https://feedback.example/forums/general");
        }

        private void CbSettings(object sender, RibbonControlEventArgs e)
        {
            AddInShared.ShowSettingsDialog(AddInShared.CreateSettingsViewModel());
            ApplyEnterpriseChanges();
        }

        private void CommitSettings(BrideDor.ViewModels.SettingsPriteno.SettingsPritenoViewModel vm)
        {
            Task.Factory.StartNewWithPersistedCulture(() =>
            {
                try
                {

                    vm.SaveSettigns();


                }
                catch (Exception e)
                {
                    ExceptionUtils.LogException(e);
                }
            });
        }

       

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                AddInShared?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// This method is required for Windows Forms Designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTab = this.Factory.CreateRibbonTab();
            this.mainPRITENOGroup = this.Factory.CreateRibbonGroup();
            this.mainTab.SuspendLayout();
            this.SuspendLayout();
            InitRibbonGroups();
            // mainTab
            this.mainTab.Groups.Add(this.mainPRITENOGroup);
            this.mainTab.Name = "mainTab";
            // mainPRITENOGroup
            this.mainPRITENOGroup.Name = "mainPRITENOGroup";
            this.mainPRITENOGroup.Label = "TelroRia";

            AddCustomButtons();
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Compose, Microsoft.Outlook.Response.Compose";
            this.Tabs.Add(this.mainTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.MainRibbon_Load);
            this.Close += new System.EventHandler(this.MainRibbon_Close1);
            this.mainTab.Label = "TelroRia";
            this.mainTab.ResumeLayout(false);
            this.mainTab.PerformLayout();
            this.mainPRITENOGroup.ResumeLayout(false);
            this.mainPRITENOGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        void CbDynamicButtons(object sender, RibbonControlEventArgs e)
        {
            RibbonButton b = sender as RibbonButton;
            string id = (b.Tag ?? "").ToString();
           
            EnumMainRibbonActions act = MenuActionsManager.Instance.GetActionByName(id);
            AddInShared.DoAction(act, b.Label, id);
        }

        private void InitRibbonGroups()
        {
            _groupCore = this.Factory.CreateRibbonGroup();
            _groupRepeats = this.Factory.CreateRibbonGroup();
            _groupStructure = this.Factory.CreateRibbonGroup();
            _groupReadability = this.Factory.CreateRibbonGroup();
            _groupConsistency = this.Factory.CreateRibbonGroup();
            _groupFiction = this.Factory.CreateRibbonGroup();
            _groupHouse = this.Factory.CreateRibbonGroup();
            _groupPlagiarism = this.Factory.CreateRibbonGroup();

            _groupCore.Label = "Core";
            _groupCore.Name = "_groupCore";

            _groupRepeats.Label = "Repeats";
            _groupRepeats.Name = "_groupRepeats";

            _groupStructure.Label = "Structure";
            _groupStructure.Name = "_groupStructure";

            _groupReadability.Label = "Readability";
            _groupReadability.Name = "_groupReadability";

            _groupConsistency.Label = "Consistency";
            _groupConsistency.Name = "_groupConsistency";

            _groupFiction.Label = "Fiction";
            _groupFiction.Name = "_groupFiction";

            _groupHouse.Label = "House";
            _groupHouse.Name = "_groupHouse";

            _groupPlagiarism.Label = "Plagiarism";
            _groupPlagiarism.Name = "_groupPlagiarism";

            mainTab.Groups.Add(_groupCore);
            mainTab.Groups.Add(_groupRepeats);
            mainTab.Groups.Add(_groupStructure);
            mainTab.Groups.Add(_groupReadability);
            mainTab.Groups.Add(_groupConsistency);
            mainTab.Groups.Add(_groupFiction);
            mainTab.Groups.Add(_groupHouse);
            mainTab.Groups.Add(_groupPlagiarism);

            this.ribbonGroups = new Dictionary<string, RibbonGroup>
            {
                {"Core", _groupCore},
                {"Repeats", _groupRepeats},
                {"Structure", _groupStructure},
                {"Readability", _groupReadability},
                {"Consistency", _groupConsistency},
                {"Fiction", _groupFiction},
                {"House", _groupHouse},
                {"Plagiarism", _groupPlagiarism}
            };
        }

        private RibbonGroup GetRibbonGroup(string name)
        {
            if (!ribbonGroups.ContainsKey(name))
            {
                return mainPRITENOGroup;
            }

            return ribbonGroups[name];
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "15.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal MainRibbon MainRibbon
        {
            get { return this.GetRibbon<MainRibbon>(); }
        }

        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : base(factory)
        {
        }

        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get { return this.GetRibbonContextCollection<ThisRibbonCollection>(inspector); }
        }

        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get { return this.GetRibbonContextCollection<ThisRibbonCollection>(explorer); }
        }
    }
}
