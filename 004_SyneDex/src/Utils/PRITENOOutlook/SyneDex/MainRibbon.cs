using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using BrideDor;
using BrideDor.ApplicationShared;
using CalnoVex;
using EvleLio.Common.MainRibbonMnu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using log4net;
using Explorer = Microsoft.Office.Interop.Outlook.Explorer;
using BrideDor.View;
using BrideDor.Views.PritenoReports.Summary;
using BrideDor.Views.WordCloud;


namespace SyneDex
{
	public class MainRibbon : PritenoRibbonBase
	{
		private static readonly ILog _log = LogManager.GetLogger("MainRibbon");

		private static WinSummaryReport _summary2nWin = null;
		private static WinWordCloud _winWordCloud = null;

		private bool _isInspectorWindow;
		private IContainer components;
		private Dictionary<string, RibbonGroup> ribbonGroups;
		internal RibbonGroup mainPRITENOGroup;
		internal RibbonTab mainTab;
		internal RibbonTab MyTabHome;
		internal RibbonGroup _groupCore;
		internal RibbonGroup _groupRepeats;
		internal RibbonGroup _groupStructure;
		internal RibbonGroup _groupReadability;
		internal RibbonGroup _groupConsistency;
		internal RibbonGroup _groupFiction;
		internal RibbonGroup _groupHouse;
		internal RibbonGroup _groupPlagiarism;
		internal RibbonGroup _groupHomePriteno;

		private object App => this.Context;

		private void MainRibbon_Close(object sender, EventArgs e)
		{
			if (AddInShared == null)
			{
				return;
			}

			try
			{
				this.AddInShared.RealtimeStarted -= RealtimeStarted;
				this.AddInShared.RealtimeStopped -= RealtimeStopped;

				this.AddInShared.ClearAllHighlights();
				this.AddInShared.CloseCurrent();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void SetUICulture()
		{
		}

		public OutlookAddIn AddInShared { get; set; }

		private async void MainRibbon_Load(object sender, RibbonUIEventArgs e)
		{
		}

		private void RealtimeStopped(object sender, EventArgs e)
		{
			try
			{
				_realtimeButton.Label = "Start Realtime";
				_realtimeButton.SuperTip = "Start realtime spelling, grammar, and style suggestions.";

				this._realtimeButtonTabHome.Label = "Start Realtime";
				this._realtimeButtonTabHome.SuperTip = "Start realtime spelling, grammar, and style suggestions.";

				SwitchRealtimeIcon(false);
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void RealtimeStarted(object sender, EventArgs e)
		{
			try
			{
				_realtimeButton.Label = "Stop Realtime";
				_realtimeButton.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";

				this._realtimeButtonTabHome.Label = "Stop Realtime";
				this._realtimeButtonTabHome.SuperTip = "Stop realtime spelling, grammar, and style suggestions.";

				SwitchRealtimeIcon(true);
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void ApplyEnterpriseChanges()
		{
			try
			{
				if (!PritenoSettings.Instance.IsEnterprise)
				{
					return;
				}

				if (!this.mainTab.Label.EndsWith(" Enterprise"))
				{
					this.mainTab.Label = $"{this.mainTab.Label} Enterprise";
				}
				this.mainPRITENOGroup.Items.OfType<RibbonButton>().Single(i => i.Label == "Word Cloud").Visible = false;
				this.mainPRITENOGroup.Items.OfType<RibbonButton>().Single(i => i.Label == "Feedback").Visible = false;
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		public void SwitchRealtimeIcon(bool on)
		{
			try
			{
				_realtimeButton.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
				this._realtimeButtonTabHome.Image = MainRibbonMenuUtil.LoadImageFromResource(on ? "realtime.png" : "realtime_off.png");
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void HostingExplorer_InlineResponseClose()
		{
			try
			{
				this.AddInShared.ClearAllHighlights();
				this.AddInShared.CloseCurrent();
			}
			catch (Exception e)
			{
				GlobalExceptionHandler.LogError(e);
			}
		}

		private void HostingExplorer_InlineResponse(object Item)
		{
			try
			{
				if (this.App is Explorer)
				{
					var document = this.AddInShared.GetMyDocument();

					using (document)
					{
						var model = this.AddInShared.GetAnalysisViewModel(document);
						this.AddInShared.AddTaskPane(document, null);

						if (PritenoSettings.Instance.AutoStartRealtimeOutlook)
						{
							this.AddInShared.StartRealtime(model);
						}
					}
				}
			}
			catch (Exception e)
			{
				GlobalExceptionHandler.LogError(e);
			}
		}

		private void CbRealtime(object sender, RibbonControlEventArgs e)
		{
			try
			{
				this.AddInShared.ToggleRealtime();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private RibbonButton CreateRealtimeButton(int i)
		{
			var t = this.Factory.CreateRibbonButton();
			t.Label = "Start Realtime";
			t.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
			t.SuperTip = "Start realtime spelling, grammar, and style suggestions.";
			t.ShowImage = true;
			t.Name = "btname" + i;
			t.Image = MainRibbonMenuUtil.LoadImageFromResource("realtime_off.png");
			t.Click += this.CbRealtime;
			return t;
		}

		private void AddRealtimeButtonToHomeTab()
		{
			this.MyTabHome = this.Factory.CreateRibbonTab();
			this.MyTabHome.SuspendLayout();
			this.MyTabHome.ControlId.ControlIdType = RibbonControlIdType.Office;
			this.MyTabHome.ControlId.OfficeId = "TabMail";

			this._groupHomePriteno = this.Factory.CreateRibbonGroup();
			this._groupHomePriteno.Label = "TelroRia";
			this._groupHomePriteno.Name = "_groupHomePriteno";
			this._realtimeButtonTabHome = CreateRealtimeButton(2000);
			this._groupHomePriteno.Items.Add(this._realtimeButtonTabHome);
			this.MyTabHome.Groups.Add(this._groupHomePriteno);
			this.MyTabHome.Name = "Home";
			this.Tabs.Add(this.MyTabHome);
			this.MyTabHome.ResumeLayout(false);
			this.MyTabHome.PerformLayout();
		}

		private void AddCustomButtons()
		{
			var buttons = MainRibbonMenuUtil.GetDynMenuItems(PritenoSettings.Instance.IsEnterprise, PritenoSettings.Instance.ShowFinancialReport);
			var bi = 0;

			if (OutlookAddIn.ShowRealtime)
			{
				_realtimeButton = CreateRealtimeButton(2000);
				this._groupCore.Items.Add(_realtimeButton);
				this._realtimeButtonTabHome = _realtimeButton; 
			}

			foreach (var i in buttons)
			{
				var button = this.Factory.CreateRibbonButton();
				GetRibbonGroup(i.group).Items.Add(button);
				var img = i.id == "realtime" ? "grammar.png" : i.id + ".png"; //use grammar.png for realtime menu button

				button.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
				button.Image = MainRibbonMenuUtil.LoadImageFromResource(img);

				button.Label = i.name;
				button.Name = "btname" + bi++;
				button.SuperTip = i.title;
				button.ShowImage = true;
				button.Tag = i.id;
				button.Click += this.CbDynamicButtons;

				button.KeyTip = i.hotkey.ToUpper();
			}

			var bWordCloud = this.Factory.CreateRibbonButton();
			this.mainPRITENOGroup.Items.Add(bWordCloud);
			bWordCloud.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
			bWordCloud.Image = MainRibbonMenuUtil.LoadImageFromResource("wordcloud.png");
			bWordCloud.Label = "Word Cloud";
			bWordCloud.Name = "btname" + bi++;

			bWordCloud.SuperTip = "Word Cloud";
			bWordCloud.ShowImage = true;
			bWordCloud.Click += CbWordCloud;
			bWordCloud.KeyTip = "C1"; //to avoid shift+prefix issues

			var sBoundary3 = this.Factory.CreateRibbonSeparator();
			this.mainPRITENOGroup.Items.Add(sBoundary3);

			var bSettings = this.Factory.CreateRibbonButton();
			this.mainPRITENOGroup.Items.Add(bSettings);
			bSettings.Label = "Settings";
			bSettings.Name = "btname" + bi++;
			bSettings.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
			bSettings.SuperTip = "Settings";
			bSettings.ShowImage = true;
			bSettings.Image = MainRibbonMenuUtil.LoadImageFromResource("cog.png");
			bSettings.Click += CbSettings;
			bSettings.KeyTip = "S1"; //to avoid shift+prefix issues

			var sBoundary4 = this.Factory.CreateRibbonSeparator();
			this.mainPRITENOGroup.Items.Add(sBoundary4);

			var bSupport = this.Factory.CreateRibbonButton();
			this.mainPRITENOGroup.Items.Add(bSupport);
			bSupport.Label = "Feedback";
			bSupport.Name = "btname" + bi++;
			bSupport.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
			bSupport.SuperTip = "Feedback";
			bSupport.ShowImage = true;
			bSupport.Image = MainRibbonMenuUtil.LoadImageFromResource("feedback.png");
			bSupport.Click += CbFeedback;
			bSupport.KeyTip = ""; //to avoid shift+prefix issues

			var sBoundary2 = this.Factory.CreateRibbonSeparator();
			this.mainPRITENOGroup.Items.Add(sBoundary2);

			var bClear = this.Factory.CreateRibbonButton();
			this.mainPRITENOGroup.Items.Add(bClear);
			bClear.Label = "Clear";
			bClear.Name = "btname" + bi++;
			bClear.ControlSize = RibbonControlSize.RibbonControlSizeLarge;
			bClear.SuperTip = "Clear Highlights";
			bClear.ShowImage = true;
			bClear.Image = MainRibbonMenuUtil.LoadImageFromResource("clearhighlights.png");
			bClear.Click += CbClearHighlighs;
			bClear.KeyTip = ""; //to avoid shift+prefix issues
		}

		private void CbClearHighlighs(object sender, RibbonControlEventArgs e)
		{
			try
			{
				this.AddInShared.ClearAllHighlights();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void CbWordCloud(object sender, RibbonControlEventArgs e)
		{
			try
			{
				AddInShared.RunWordCloud();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void CbFeedback(object sender, RibbonControlEventArgs e)
		{
			try
			{
				Process.Start(PritenoSettings.Instance.FeedbackUrl);
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		private void CbSettings(object sender, RibbonControlEventArgs e)
		{
			try
			{
				this.AddInShared.ShowSettingsDialog(this.AddInShared.CreateSettingsViewModel());
				this.ApplyEnterpriseChanges();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
				AddInShared?.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainTab = this.Factory.CreateRibbonTab();
			this.mainPRITENOGroup = this.Factory.CreateRibbonGroup();
			this.mainTab.SuspendLayout();
			this.SuspendLayout();

			InitRibbonGroups();

			// 
			// mainTab
			// 
			this.mainTab.Groups.Add(this.mainPRITENOGroup);
			this.mainTab.Name = "mainTab";

			// 
			// mainPRITENOGroup
			// 
			this.mainPRITENOGroup.Name = "mainPRITENOGroup";
			this.mainPRITENOGroup.Label = "TelroRia";

			this.AddCustomButtons();

			this.Name = "MainRibbon";
			this.RibbonType = "Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Compose, Microsoft.Outlook.Response.Compose";
			this.Tabs.Add(this.mainTab);
			this.Load += this.MainRibbon_Load;
			this.Close += this.MainRibbon_Close;

			// 
			// MainRibbon
			// 
			this.mainTab.Label = "TelroRia";

			this.mainTab.ResumeLayout(false);
			this.mainTab.PerformLayout();
			this.mainPRITENOGroup.ResumeLayout(false);
			this.mainPRITENOGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		private void InitRibbonGroups()
		{
			this._groupCore = this.Factory.CreateRibbonGroup();
			this._groupRepeats = this.Factory.CreateRibbonGroup();
			this._groupStructure = this.Factory.CreateRibbonGroup();
			this._groupReadability = this.Factory.CreateRibbonGroup();
			this._groupConsistency = this.Factory.CreateRibbonGroup();
			this._groupFiction = this.Factory.CreateRibbonGroup();
			this._groupHouse = this.Factory.CreateRibbonGroup();
			this._groupPlagiarism = this.Factory.CreateRibbonGroup();

			this._groupCore.Label = "Core";
			this._groupCore.Name = "_groupCore";

			this._groupRepeats.Label = "Repeats";
			this._groupRepeats.Name = "_groupRepeats";

			this._groupStructure.Label = "Structure";
			this._groupStructure.Name = "_groupStructure";

			this._groupReadability.Label = "Readability";
			this._groupReadability.Name = "_groupReadability";

			this._groupConsistency.Label = "Consistency";
			this._groupConsistency.Name = "_groupConsistency";

			this._groupFiction.Label = "Fiction";
			this._groupFiction.Name = "_groupFiction";

			this._groupHouse.Label = "House";
			this._groupHouse.Name = "_groupHouse";

			this._groupPlagiarism.Label = "Plagiarism";
			this._groupPlagiarism.Name = "_groupPlagiarism";


			this.mainTab.Groups.Add(this._groupCore);
			this.mainTab.Groups.Add(this._groupRepeats);
			this.mainTab.Groups.Add(this._groupStructure);
			this.mainTab.Groups.Add(this._groupReadability);
			this.mainTab.Groups.Add(this._groupConsistency);
			this.mainTab.Groups.Add(this._groupFiction);
			this.mainTab.Groups.Add(this._groupHouse);
			this.mainTab.Groups.Add(this._groupPlagiarism);

			this.ribbonGroups = new Dictionary<string, RibbonGroup>()
			{
				{"Core", this._groupCore},
				{"Repeats", this._groupRepeats},
				{"Structure", this._groupStructure},
				{"Readability", this._groupReadability},
				{"Consistency", this._groupConsistency},
				{"Fiction", this._groupFiction},
				{"House", this._groupHouse},
				{"Plagiarism", this._groupPlagiarism}
			};
		}

		private RibbonGroup GetRibbonGroup(string name)
		{
			if (!ribbonGroups.ContainsKey(name))
			{
				return this.mainPRITENOGroup;
			}

			return ribbonGroups[name];
		}

		private void CbDynamicButtons(object sender, RibbonControlEventArgs e)
		{
			try
			{
				var mItem = sender as RibbonButton;

				var actionNameStr = (mItem.Tag ?? "").ToString();

				var action = MenuActionsManager.Instance.GetActionByName(actionNameStr);

				this.AddInShared.DoAction(action, mItem.Label, actionNameStr);


			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
		}
	}
}
