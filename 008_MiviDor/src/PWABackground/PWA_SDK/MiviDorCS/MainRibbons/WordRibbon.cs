/*
 * Supplies Word's ribbon and context-menu markup and answers the callbacks that markup names.
 * GetCustomUI loads an embedded customUI XML, adds report buttons from the dynamic menu list to
 * the tab and to the Home run-report menu, fills both story-edit menus and, on Office 2010 or
 * newer, adds a snippet entry to the built-in text context menus. Office then calls the public
 * image, visibility, enabled, label and action methods by the names written into that XML, and
 * most of them find the ribbon's document window through DocumentWindowManager. OnLoad stores the
 * ribbon UI and subscribes to window, feature-toggle and report-notification events, which
 * invalidate controls so Office queries their callbacks again; Dispose removes the same
 * subscriptions. When a report is ready, a popup is anchored to a ribbon control found through UI
 * Automation.
 */
using ManagedOffice;
using BrideDor;
using BrideDor.InlineAssistant;
using BrideDor.Messages;
using BrideDor.PritenoService;
using BrideDor.Resources;
using BrideDor.Ribbons;
using BrideDor.StoryEdit;
using BrideDor.ViewModels;
using BrideDor.Views;
using BrideDor.Views.Controls;
using CalnoVex;
using MelmeFen.Utils;
using EvleLio;
using EvleLio.Common.MainRibbonMnu;
using Microsoft.Office.Core;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using Window = Microsoft.Office.Interop.Word.Window; // To avoid conflicts with System.Windows.Window
using System.Xml.Linq;
using PRITENO.UI;
using log4net;
using AutomationCommon;
using System.Threading;
using UIAutomationClient;
using GalaSoft.MvvmLight.Messaging;
using MethodBoundaryAspect.Fody.Attributes;

namespace MiviDor.MainRibbons
{
	[ComVisible(true)]
	[LogAndIgnoreException(AttributeTargetMemberAttributes = MulticastAttributes.Public)]
	public partial class WordRibbon : RibbonBase, IRibbonExtensibility
	{
		private static readonly ILog _log = LogManager.GetLogger("MainRibbon");

		public WordRibbon()
		{
		}

		public string GetCustomUI(string ribbonID)
		{
			// Reads the embedded markup by resource name, ignoring case. This runs before the try,
			// so if a later step fails the catch can return this text, or null when no resource
			// matches.
			var xml = GetResourceText("MiviDor.MainRibbons.WordRibbon.xml");
			try
			{
				// Office 2007 only understands the 2006/01 customUI namespace, so older hosts get
				// the 2010 namespace swapped out before parsing. Elements added below use whatever
				// default namespace results.
				if (!OfficeVersion.Is2010OrNewer)
					xml = xml.Replace("http://schemas.microsoft.com/office/2009/07/customui", "http://schemas.microsoft.com/office/2006/01/customui");

				var doc = XDocument.Parse(xml);
				var xmlns = doc.Root.GetDefaultNamespace();
				// New groups are inserted just before the "Others" group of the TelroRia tab, so
				// they appear ahead of it in menu order.
				var othersGroup = GetElementById(GetElementById(doc, "TelroRiaTab"), "Others");
				// GroupBy keeps the order in which groups first appear. ToArray fixes the list, so
				// both passes below see the same groups from a single call.
				var menuGroups = MainRibbonMenuUtil.GetDynMenuItems(PwaSettings.Instance.IsEnterprise, PwaSettings.Instance.ShowFinancialReport, true)
					.GroupBy(x => x.group)
					.ToArray();

				foreach (var menuGroup in menuGroups)
				{
					// A group already declared in the static XML with this id is filled in place.
					// Only unknown group keys get a new group element, whose id and label are both
					// the key.
					var groupElement = GetElementById(doc, menuGroup.Key);
					if (groupElement == null)
					{
						groupElement = new XElement(xmlns + "group",
							new XAttribute("id", menuGroup.Key),
							new XAttribute("label", menuGroup.Key),
							new XAttribute("getImage", "GetGroupImage"));

						// Only the "Plagiarism" group gets a visibility callback.
						// OnFeatureStateChanged invalidates that id when its toggle changes.
						if (menuGroup.Key == "Plagiarism")
							groupElement.SetAttributeValue("getVisible", $"{nameof(Plagiarism_GetVisible)}");

						othersGroup.AddBeforeSelf(groupElement);
					}

					foreach (var item in menuGroup)
					{
						// The tag packs the id and name together: item id "grammar" and name
						// "Grammar" give "grammar;Grammar". GetButtonImage and RunReport both use
						// the part before the first semicolon. getEnabled greys the button when
						// the ribbon's window has no analysis manager.
						var button = new XElement(xmlns + "button",
							new XAttribute("id", item.id),
							new XAttribute("label", item.name),
							new XAttribute("size", "large"),
							new XAttribute("supertip", item.title),
							new XAttribute("getEnabled", $"{nameof(GetButtonEnabled)}"),
							new XAttribute("getImage", $"{nameof(GetButtonImage)}"),
							new XAttribute("tag", item.id + ";" + item.name),
							new XAttribute("onAction", $"{nameof(RunReportFromPwaTab)}"));

						// The button with id "critique" follows Critique_GetVisible.
						if (item.id == "critique")
							button.SetAttributeValue("getVisible", $"{nameof(Critique_GetVisible)}");

						groupElement.Add(button);
					}
				}

				// The second pass puts the same items into the Home tab's run-report menu, with
				// each group introduced by a titled separator.
				var runReportMenu = GetElementById(doc, "RunReportMenu");
				foreach (var menuGroup in menuGroups)
				{
					runReportMenu.Add(new XElement(xmlns + "menuSeparator",
						new XAttribute("id", "RunReportMenu_Separator_" + menuGroup.Key),
						new XAttribute("title", menuGroup.Key)));

					foreach (var item in menuGroup)
					{
						// customUI ids must be unique across the document, and the plain item id
						// is already used on the tab, so these ids get the "RunReportMenu_"
						// prefix: "grammar" becomes "RunReportMenu_grammar". The tag keeps the
						// unprefixed "id;name", so RunReport resolves the same action.
						var button = new XElement(xmlns + "button",
							new XAttribute("id", "RunReportMenu_" + item.id),
							new XAttribute("label", GetMenuItemLabel(item)),
							new XAttribute("supertip", item.title),
							new XAttribute("getImage", $"{nameof(GetButtonImage)}"),
							new XAttribute("tag", item.id + ";" + item.name),
							new XAttribute("onAction", $"{nameof(RunReportFromHomeTab)}"));

						if (item.id == "critique")
							button.SetAttributeValue("getVisible", $"{nameof(Critique_GetVisible)}");

						runReportMenu.Add(button);
					}
				}

				// Both story-edit menus get identical children. The Home copy adds "Home" to its
				// child ids, as in "StoryEditCritiqueButtonHome", which is the id
				// OnFeatureStateChanged invalidates.
				SetUpStoryEditMenu(GetElementById(doc, "StoryEditMenuHome"), xmlns, "Home");
				SetUpStoryEditMenu(GetElementById(doc, "StoryEditMenu"), xmlns);

				// The contextMenus element exists only in the 2010 customUI schema, so it is added
				// only when the original namespace was kept.
				if (OfficeVersion.Is2010OrNewer)
				{
					string[] contextMenuIds =
					{
						"ContextMenuText", "ContextMenuList", "ContextMenuTable", "ContextMenuListTable",
						"ContextMenuField", "ContextMenuSpell", "ContextMenuGrammar", "ContextMenuComment"
					};

					var contextMenus = new XElement(xmlns + "contextMenus");
					// Each listed built-in context menu gets a separator and a "Create Snippet"
					// button. Both use random ids because each element needs a unique id and none
					// of these is looked up by id.
					foreach (var contextMenuId in contextMenuIds)
					{
						contextMenus.Add(new XElement(xmlns + "contextMenu",
							new XAttribute("idMso", contextMenuId),
							new XElement(xmlns + "menuSeparator",
								new XAttribute("id", GetRandomId())),
							new XElement(xmlns + "button",
								new XAttribute("id", GetRandomId()),
								new XAttribute("label", "Create Snippet"),
								new XAttribute("onAction", $"{nameof(CreateSnippet)}"),
								new XAttribute("getVisible", $"{nameof(CreateSnippet_GetVisible)}"))));
					}

					doc.Root.Add(contextMenus);
				}

				// On success the rebuilt document is returned. On any exception the catch logs it
				// and returns the markup as it stood before parsing, without the dynamic buttons
				// or context menus.
				return doc.ToString();
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
				return xml;
			}
		}

		/// <summary>
		/// Joins the name and the optional label: name "Grammar" with label "Beta" gives "Grammar
		/// (Beta)". A null or empty label leaves just the name.
		/// </summary>
		private static string GetMenuItemLabel(MainRibbonMenuDynItem menuItem)
		{
			var label = menuItem.name;
			if (!string.IsNullOrEmpty(menuItem.label))
				label = $"{label} ({menuItem.label})";

			return label;
		}

		/// <summary>
		/// Builds the ribbon caption from the edition and environment: an enterprise build in
		/// development yields "TelroRia Enterprise - Dev".
		/// </summary>
		private static string GetRibbonDisplayLabel()
		{
			var label = "TelroRia";
			if (PwaSettings.Instance.IsEnterprise)
				label += " Enterprise";

			if (CommonUtils.IsDevelopment)
				label += " - Dev";

			return label;
		}

		/// <summary>
		/// Fills an existing menu element in place. The menu's own attributes wire it to the
		/// story-edit callbacks, then four buttons and a separator are appended. idSuffix keeps
		/// child ids unique when this setup runs for two menus.
		/// </summary>
		private static void SetUpStoryEditMenu(XElement menu, XNamespace xmlns, string idSuffix = "")
		{
			menu.SetAttributeValue("label", CritiqueItemLabel);
			menu.SetAttributeValue("size", "large");
			menu.SetAttributeValue("itemSize", "large");
			menu.SetAttributeValue("getImage", $"{nameof(StoryEditMenu_GetImage)}");
			menu.SetAttributeValue("supertip", "Get story-level feedback");
			menu.SetAttributeValue("getEnabled", $"{nameof(GetButtonEnabled)}");
			menu.SetAttributeValue("getVisible", $"{nameof(StoryEditMenu_GetVisible)}");

			// Chapter Critique
			menu.Add(new XElement(xmlns + "button",
				new XAttribute("id", "StoryEditCritiqueButton" + idSuffix),
				new XAttribute("label", "Chapter Critique"),
				new XAttribute("getImage", $"{nameof(ChapterCritiqueButton_GetImage)}"),
				new XAttribute("description", "Single chapter feedback"),
				new XAttribute("getVisible", $"{nameof(ChapterCritiqueButton_GetVisible)}"),
				new XAttribute("tag", "critique"),
				new XAttribute("onAction", $"{nameof(RunReportFromStoryEditMenu)}")));

			// Manuscript Analysis
			menu.Add(new XElement(xmlns + "button",
				new XAttribute("id", "ManuscriptAnalysisButton" + idSuffix),
				new XAttribute("label", AppStrings.ManuscriptAnalysisName),
				new XAttribute("getImage", $"{nameof(ManuscriptAnalysisButton_GetImage)}"),
				new XAttribute("description", AppStrings.ManuscriptAnalysisDescription),
				new XAttribute("getVisible", $"{nameof(ManuscriptAnalysisButton_GetVisible)}"),
				new XAttribute("onAction", $"{nameof(ManuscriptAnalysisButton_OnAction)}")));

			// Reader's Impression (currently non-operational fake door)
			menu.Add(new XElement(xmlns + "button",
				new XAttribute("id", "ReaderImpressionButton" + idSuffix),
				new XAttribute("label", AppStrings.ReaderImpressionName),
				new XAttribute("getImage", $"{nameof(ReaderImpressionButton_GetImage)}"),
				new XAttribute("description", AppStrings.ReaderImpressionDescription),
				new XAttribute("getVisible", $"{nameof(ReaderImpressionButton_GetVisible)}"),
				new XAttribute("onAction", $"{nameof(ReaderImpressionButton_OnAction)}")));

			// Separates the feedback-history entry from the report entries. It uses a random id
			// because nothing refers to it.
			menu.Add(new XElement(xmlns + "menuSeparator",
				new XAttribute("id", GetRandomId())));

			// This button has no getVisible, so it shows whenever its menu does. Its id, such as
			// "ReportsArchiveButtonHome", is invalidated when the notification dot changes.
			menu.Add(new XElement(xmlns + "button",
				new XAttribute("id", "ReportsArchiveButton" + idSuffix),
				new XAttribute("label", "Feedback History"),
				new XAttribute("getImage", $"{nameof(ReportsArchiveButton_GetImage)}"),
				new XAttribute("description", "Your previous feedback"),
				new XAttribute("onAction", $"{nameof(ReportsArchiveButton_OnAction)}")));
		}

		/// <summary>
		/// Scans the assembly's manifest resource names with a case-insensitive comparison, so the
		/// requested name need not match the embedded casing. Returns null when nothing matches.
		/// </summary>
		private static string GetResourceText(string resourceName)
		{
			var assembly = Assembly.GetExecutingAssembly();
			var resourceNames = assembly.GetManifestResourceNames();
			foreach (var name in resourceNames)
			{
				if (string.Compare(resourceName, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					using (var resourceReader = new StreamReader(assembly.GetManifestResourceStream(name)))
					{
						if (resourceReader != null)
							return resourceReader.ReadToEnd();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first element in document order whose id attribute equals the given id, or
		/// null. An element without an id attribute casts to a null string and never matches a
		/// non-null id.
		/// </summary>
		private static XElement GetElementById(XContainer container, string id)
		{
			return container.Descendants().FirstOrDefault(x => (string) x.Attribute("id") == id);
		}

		/// <summary>
		/// Puts an underscore before a 32-digit hex GUID, so the id never starts with a digit,
		/// which an XML ID value may not do.
		/// </summary>
		private static string GetRandomId()
		{
			return "_" + Guid.NewGuid().ToString("N");
		}

		/// <summary>
		/// Stores the ribbon handle that Invalidate and InvalidateControl use, then subscribes to
		/// events. Dispose removes exactly these handlers, so any subscription added here needs a
		/// matching removal there.
		/// </summary>
		public override void OnLoad(IRibbonUI ribbonUI)
		{
			base.OnLoad(ribbonUI);
			_ribbon = ribbonUI;

			DocumentWindowManager.Current.DocumentWindowsChanged += OnDocumentWindowsChanged;
			DocumentWindowManager.Current.WindowIsRealtimeOnChanged += OnWindowIsRealtimeOnChanged;
			DocumentWindowManager.Current.WindowActivate += OnWindowActivate;
			DocumentWindowManager.Current.WindowDeactivate += OnWindowDeactivate;

			Messenger.Default.Register<FeatureStateChangedMessage>(this, OnFeatureStateChanged);

			_reportNotificationService = ReportNotificationService.Instance;
			_reportNotificationService.PropertyChanged += ReportNotificationService_PropertyChanged;
			_reportNotificationService.ReportReady += ReportNotificationService_ReportReady;
		}

		/// <summary>
		/// The caption is computed on the first request and cached. The cached value is also the
		/// group name that GetTargetBoundsForReportNotification searches for.
		/// </summary>
		public string GetRibbonLabel(IRibbonControl control)
		{
			return _ribbonLabel ?? (_ribbonLabel = GetRibbonDisplayLabel());
		}

		/// <summary>
		/// Fixed ids map to named images; any other control falls through to its tag, whose first
		/// segment names the file, so tag "grammar;Grammar" loads "grammar.png". The realtime
		/// toggles pick their image from the current window's realtime state.
		/// </summary>
		public Image GetButtonImage(IRibbonControl control)
		{
			switch (control.Id)
			{
				case "PurchaseButton":
					return LoadImage("purchase.png");

				case "ToggleRealTimeButton":
				case "ToggleRealTimeButtonTabHome":
					return LoadImage(GetIsRealTimeOn(control) ? "realtime.png" : "realtime_off.png");

				case "SettingsButton":
				case "SettingsButtonL":
					return LoadImage("cog.png");

				case "SendFeedbackButton":
				case "SendFeedbackButtonL":
					return LoadImage("feedback.png");

				case "WordCloudReportButton":
					return LoadImage("wordcloud.png");

				case "ClearReportButton":
					return LoadImage("clearhighlights.png");

				case "TelroRiaHomeGroup":
					return LoadImage("pwalogo.png");

				case "RunReportMenu":
					return LoadImage("pwalogo.png");
			}

			var imageName = control.Tag.Split(';').First();
			return LoadImage(imageName + ".png");
		}

		public void ToggleRealTime(IRibbonControl control)
		{
			// Toggles only when the ribbon's window has an analysis manager. It then refreshes
			// both realtime buttons so Office queries their images and labels again.
			var analysisManager = GetAnalysisManager(control);
			if (analysisManager != null)
			{
				analysisManager.ToggleRealtime();
				UpdateRealTimeButtons();
			}
		}

		public void ShowSettingsWindow(IRibbonControl control)
		{
			WordAddIn.Current.ShowSettingsDialog();
		}

		public void SendFeedback(IRibbonControl control)
		{
			// Opens the configured feedback URL through the shell.
			Process.Start(PwaSettings.Instance.FeedbackUrl);
		}

		public string GetToggleRealTimeLabel(IRibbonControl control)
		{
			// Shows "Start Realtime" when no window or manager is found, since GetIsRealTimeOn
			// then reports false.
			return !GetIsRealTimeOn(control) ? "Start Realtime" : "Stop Realtime";
		}

		/// <summary>
		/// Hidden in enterprise builds; the same holds for the feedback button below.
		/// </summary>
		public bool GetWordCloudButtonVisible(IRibbonControl control)
		{
			return !PwaSettings.Instance.IsEnterprise;
		}

		public bool GetSendFeedbackButtonVisible(IRibbonControl control)
		{
			return !PwaSettings.Instance.IsEnterprise;
		}

		/// <summary>
		/// Serves as getEnabled for the tab buttons and the story-edit menus. It enables them only
		/// when the control's window maps to a DocumentWindow.
		/// </summary>
		public bool GetButtonEnabled(IRibbonControl control)
		{
			return GetAnalysisManager(control) != null;
		}

		/// <summary>
		/// The three run-report entry points differ only in the metrics location they pass to
		/// RunReport.
		/// </summary>
		public void RunReportFromHomeTab(IRibbonControl control)
		{
			RunReport(control, ProductMetricsLocation.OfficeHomeTab);
		}

		public void RunReportFromPwaTab(IRibbonControl control)
		{
			RunReport(control, ProductMetricsLocation.TelroRiaTab);
		}

		public void RunReportFromStoryEditMenu(IRibbonControl control)
		{
			RunReport(control, ProductMetricsLocation.StoryEditMenu);
		}

		public void ClearHighlights(IRibbonControl control)
		{
			// Does nothing when the window has no analysis manager.
			GetAnalysisManager(control)?.ClearAllHighlights();
		}

		public void CreateSnippet(IRibbonControl control)
		{
			InlineAssistantManager.Instance.CreateSnippetFromSelectionAsync();
		}

		/// <summary>
		/// Visible only when the user has the snippet feature and the current selection is
		/// non-empty, meaning its end differs from its start. The selection wrapper is disposed
		/// after the check.
		/// </summary>
		public bool CreateSnippet_GetVisible(IRibbonControl control)
		{
			if (AuthenticationService.Current.User.HasFeature("SnippetInlineAssistant"))
			{
				var app = ManagedApplication.Current;
				if (app != null)
				{
					using var selection = app.Selection;
					return selection.End != selection.Start;
				}
			}

			return false;
		}

		public bool Plagiarism_GetVisible(IRibbonControl control)
		{
			return FeatureToggleManager.Instance.IsFeatureEnabled("PlagiarismReportEnabled");
		}

		/// <summary>
		/// When StoryEditingProduction is on, critique is offered through the story-edit menu's
		/// Chapter Critique entry, so this standalone button hides. With CritiqueAI on and
		/// StoryEditingProduction off, it shows.
		/// </summary>
		public bool Critique_GetVisible(IRibbonControl control)
		{
			return FeatureToggleManager.Instance.IsFeatureEnabled("CritiqueAI")
				&& !FeatureToggleManager.Instance.IsFeatureEnabled("StoryEditingProduction");
		}

		public Image StoryEditMenu_GetImage(IRibbonControl control)
		{
			// Uses the plain icon until OnLoad has set the notification service. A pending
			// notification swaps in the variant with a dot.
			var hasNotification = _reportNotificationService?.HasNotification ?? false;
			return LoadImage(hasNotification ? "StoryEditWithDot.png" : "StoryEdit.png");
		}

		public bool StoryEditMenu_GetVisible(IRibbonControl control)
		{
			// The story-edit menus depend on this one toggle alone.
			return FeatureToggleManager.Instance.IsFeatureEnabled("StoryEditingProduction");
		}

		public Image ChapterCritiqueButton_GetImage(IRibbonControl control)
		{
			return LoadImage("ChapterCritique.png");
		}

		public bool ChapterCritiqueButton_GetVisible(IRibbonControl control)
		{
			// Needs only CritiqueAI, because the menu holding this entry is already gated by
			// StoryEditingProduction.
			return FeatureToggleManager.Instance.IsFeatureEnabled("CritiqueAI");
		}

		public Image ReportsArchiveButton_GetImage(IRibbonControl control)
		{
			var hasNotification = _reportNotificationService?.HasNotification ?? false;
			return LoadImage(hasNotification ? "ReportsArchiveWithDot.png" : "ReportsArchive.png");
		}

		public Image ManuscriptAnalysisButton_GetImage(IRibbonControl control)
		{
			return LoadImage("ManuscriptAnalysis.png");
		}

		/// <summary>
		/// Visible unless hidden fake doors are on, and DevFeaturesWip overrides that. Hidden fake
		/// doors on with DevFeaturesWip off hides it; every other combination shows it.
		/// </summary>
		public bool ManuscriptAnalysisButton_GetVisible(IRibbonControl control)
		{
			return !FeatureToggleManager.Instance.IsFeatureEnabled("StoryEditingHiddenFakeDoors")
				|| FeatureToggleManager.Instance.IsFeatureEnabled("DevFeaturesWip");
		}

		/// <summary>
		/// With DevFeaturesWip on, the real analysis runs on the control's window; otherwise a
		/// modal fake-door dialog is shown.
		/// </summary>
		public void ManuscriptAnalysisButton_OnAction(IRibbonControl control)
		{
			if (FeatureToggleManager.Instance.IsFeatureEnabled("DevFeaturesWip"))
			{
				GetAnalysisManager(control).RunManuscriptAnalysis();
			}
			else
			{
				var viewModel = new ManuscriptAnalysisFakeDoorViewModel();
				var dialog = new FakeDoorDialog(viewModel);
				dialog.ShowDialog();
			}
		}

		public Image ReaderImpressionButton_GetImage(IRibbonControl control)
		{
			return LoadImage("ReaderImpression.png");
		}

		/// <summary>
		/// Returns false unconditionally, so this entry never appears in either story-edit menu.
		/// </summary>
		public bool ReaderImpressionButton_GetVisible(IRibbonControl control)
		{
			return false;
		}

		public void ReaderImpressionButton_OnAction(IRibbonControl control)
		{
			var viewModel = new ReaderImpressionFakeDoorViewModel();
			var dialog = new FakeDoorDialog(viewModel);
			dialog.ShowDialog();
		}

		public void ReportsArchiveButton_OnAction(IRibbonControl control)
		{
			// Records the click before opening the archive. The open is skipped when the window
			// has no analysis manager.
			AppInsights.TrackEvent(ProductMetricsType.Click, "Open Reports Archive", ProductMetricsLocation.StoryEditMenu);
			GetAnalysisManager(control)?.OpenReportsArchive();
		}

		/// <summary>
		/// Removes the same handlers OnLoad attached. The notification service is checked first
		/// because it is assigned only in OnLoad.
		/// </summary>
		public override void Dispose()
		{
			DocumentWindowManager.Current.DocumentWindowsChanged -= OnDocumentWindowsChanged;
			DocumentWindowManager.Current.WindowIsRealtimeOnChanged -= OnWindowIsRealtimeOnChanged;
			DocumentWindowManager.Current.WindowActivate -= OnWindowActivate;
			DocumentWindowManager.Current.WindowDeactivate -= OnWindowDeactivate;

			Messenger.Default.Unregister(this);

			if (_reportNotificationService != null)
			{
				_reportNotificationService.PropertyChanged -= ReportNotificationService_PropertyChanged;
				_reportNotificationService.ReportReady -= ReportNotificationService_ReportReady;
			}

			base.Dispose();
		}

		/// <summary>
		/// A theme change refreshes the whole ribbon, so every image callback runs again.
		/// </summary>
		protected override void OnThemeChanged()
		{
			base.OnThemeChanged();
			Invalidate();
		}

		/// <summary>
		/// Only the purchase button depends on user details here, so only that control is
		/// refreshed.
		/// </summary>
		protected override void OnUserDetailsChanged()
		{
			base.OnUserDetailsChanged();
			InvalidateControl("PurchaseButton");
		}

		/// <summary>
		/// The tab copy and the Home copy of the toggle are refreshed together; otherwise one would
		/// keep a stale image and label.
		/// </summary>
		private void UpdateRealTimeButtons()
		{
			InvalidateControl("ToggleRealTimeButton");
			InvalidateControl("ToggleRealTimeButtonTabHome");
		}

		private bool GetIsRealTimeOn(IRibbonControl control)
		{
			// Reports false when no document window is found.
			return GetWindow(control)?.AnalysisManager.IsRealtimeOn ?? false;
		}

		private WordAnalysisManager GetAnalysisManager(IRibbonControl control)
		{
			return GetWindow(control)?.AnalysisManager;
		}

		private WordAnalysisManager GetAnalysisManager(Window window)
		{
			return GetDocumentWindow(window)?.AnalysisManager;
		}

		/// <summary>
		/// Maps the control's context, which Office sets to the Word window showing the ribbon, to
		/// the add-in's DocumentWindow. Returns null before the window manager is initialized or
		/// when the context is not a Word window.
		/// </summary>
		private DocumentWindow GetWindow(IRibbonControl control)
		{
			if (DocumentWindowManager.Current.IsInitialized)
			{
				DocumentWindow window = null;
				Window actualWindow = control.Context as Window;
				if (actualWindow != null)
				{
					window = DocumentWindowManager.Current.GetByWindow(actualWindow);
				}

				return window;
			}

			return null;
		}

		/// <summary>
		/// Unlike GetWindow, this rejects a null window with ArgumentNullException instead of
		/// returning null.
		/// </summary>
		private DocumentWindow GetDocumentWindow(Window window)
		{
			if (window == null)
			{
				throw new ArgumentNullException(nameof(window));
			}

			if (DocumentWindowManager.Current.IsInitialized)
			{
				return DocumentWindowManager.Current.GetByWindow(window);
			}

			return null;
		}

		/// <summary>
		/// Skipped once add-in shutdown has started, so late events do not touch the ribbon; the
		/// same guard applies in InvalidateControl.
		/// </summary>
		private void Invalidate()
		{
			if (Globals.ThisAddIn.HasShutdownStarted)
				return;

			_ribbon.Invalidate();
		}

		private void InvalidateControl(string controlId)
		{
			if (Globals.ThisAddIn.HasShutdownStarted)
				return;

			_ribbon.InvalidateControl(controlId);
		}

		/// <summary>
		/// Takes the command name from the part of the tag before the first semicolon, and a null
		/// tag becomes an empty command. Tag "critique" from the story-edit button and
		/// "critique;Critique" from a tab button both resolve to "critique". The action is looked
		/// up even when no analysis manager exists, but runs only when one does.
		/// </summary>
		private void RunReport(IRibbonControl control, ProductMetricsLocation location)
		{
			var values = (control.Tag ?? "").Split(';');
			string commandStr = values[0];

			var action = MenuActionsManager.Instance.GetActionByName(commandStr);
			var analysisManager = this.GetAnalysisManager(control);
			analysisManager?.DoAction(action, values[0], location);
		}

		[LogAndIgnoreException]
		private void OnDocumentWindowsChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		[LogAndIgnoreException]
		private void OnWindowIsRealtimeOnChanged(object sender, EventArgs e)
		{
			UpdateRealTimeButtons();
		}

		[LogAndIgnoreException]
		private void OnWindowActivate(object sender, EventArgs e)
		{
			ShowReportReadyPopupAsync();
		}

		[LogAndIgnoreException]
		private void OnWindowDeactivate(object sender, EventArgs e)
		{
			// Close the report-ready popup when the window is deactivated
			if (_openReportReadyPopup != null)
				_openReportReadyPopup.IsOpen = false;
		}

		/// <summary>
		/// Each branch refreshes the controls whose visibility callbacks read that toggle:
		/// "Plagiarism" for the group, the critique buttons for CritiqueAI, and both story-edit
		/// menus when a flag read by the menu or its Manuscript Analysis entry changes.
		/// </summary>
		[LogAndIgnoreException]
		private void OnFeatureStateChanged(FeatureStateChangedMessage m)
		{
			if (m.FeatureName == "PlagiarismReportEnabled")
			{
				InvalidateControl("Plagiarism");
			}
			else if (m.FeatureName == "CritiqueAI")
			{
				InvalidateControl("critique");
				InvalidateControl("StoryEditCritiqueButton");
				InvalidateControl("StoryEditCritiqueButtonHome");
			}
			else if (m.FeatureName == "StoryEditingProduction")
			{
				InvalidateControl("StoryEditMenu");
				InvalidateControl("StoryEditMenuHome");
				InvalidateControl("critique");
			}
			else if (m.FeatureName == "StoryEditingHiddenFakeDoors")
			{
				InvalidateControl("StoryEditMenu");
				InvalidateControl("StoryEditMenuHome");
			}
			else if (m.FeatureName == "DevFeaturesWip")
			{
				InvalidateControl("StoryEditMenu");
				InvalidateControl("StoryEditMenuHome");
			}
		}

		/// <summary>
		/// Only HasNotification changes matter here. The four refreshed ids are both story-edit
		/// menus and both history buttons, whose images gain or drop the dot.
		/// </summary>
		private void ReportNotificationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ReportNotificationService.HasNotification))
			{
				InvalidateControl("StoryEditMenu");
				InvalidateControl("StoryEditMenuHome");
				InvalidateControl("ReportsArchiveButton");
				InvalidateControl("ReportsArchiveButtonHome");
			}
		}

		/// <summary>
		/// A newly ready report goes through the same popup path as window activation.
		/// </summary>
		private void ReportNotificationService_ReportReady(object sender, HandledEventArgs e)
		{
			ShowReportReadyPopupAsync();
		}

		/// <summary>
		/// Shows at most one report-ready popup. It returns early while an earlier call is still
		/// running, while a popup is open, or on Office older than 2013.
		/// </summary>
		private async Task ShowReportReadyPopupAsync()
		{
			if (_showReportReadyPopupInProgress || _openReportReadyPopup != null || !OfficeVersion.Is2013OrNewer)
				return;

			// The flag is set before the first await and cleared in finally, so an exception or an
			// early exit never blocks later calls.
			_showReportReadyPopupInProgress = true;
			try
			{
				var report = _reportNotificationService.GetReadyReport();
				if (report != null)
				{
					// Skips the popup when there is no active window, its handle is zero, it has
					// no analysis manager, or feedback history or a report window is already open
					// there.
					using var activeWindow = ManagedApplication.Current.ActiveWindow;
					if (activeWindow != null)
					{
						var hwnd = (IntPtr) activeWindow.Hwnd;
						if (hwnd != IntPtr.Zero)
						{
							var mgr = GetAnalysisManager(activeWindow.ManagedObject);
							if (mgr != null && !(mgr.IsFeedbackHistoryOpen || mgr.HasOpenReportWindow))
							{
								// Locating the ribbon control can fail and give an empty
								// rectangle. Then no popup is shown and the report is not marked,
								// so a later activation or ReportReady event can try again.
								var targetBounds = await SynchronizationContextHelper.WithUIContext(GetTargetBoundsForReportNotification(hwnd));
								if (!targetBounds.IsEmpty)
								{
									var popup = new ReportReadyPopup(report)
									{
										PlacementMargin = new Thickness()
									};

									// The field holds the popup only while it is open. Closing it,
									// including through OnWindowDeactivate, clears the field so
									// the next trigger can show another.
									popup.IsOpenChanged += (a, b) => _openReportReadyPopup = popup.IsOpen ? popup : null;

									// Opening the report first opens the archive, then selects the
									// report's item in its view model.
									popup.OpenReportRequested += (sender, e) =>
									{
										mgr.OpenReportsArchive();
										mgr.VM.OpenReportHistoryItem(e);
									};

									TeachingTipHelper.ShowAt(popup, targetBounds.ToRect(), new MelmeFen.Dpi.DpiContextBlock(MelmeFen.Dpi.DpiContext.OfficeDpiAwarenessContext));

									_reportNotificationService.MarkReadyReportAsNotified(report.BlobName);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GlobalExceptionHandler.LogError(ex);
			}
			finally
			{
				_showReportReadyPopupInProgress = false;
			}
		}

		/// <summary>
		/// Walks the Word window's UI Automation tree: the "Lower Ribbon" pane, then the TelroRia
		/// tab chunk, then its child named after the critique menu or the tab. If the tab chunk is
		/// absent, it looks for a group named with the cached caption, then its "Core" chunk, then
		/// that chunk's menu child. Any miss returns Rectangle.Empty.
		/// </summary>
		private async Task<Rectangle> GetTargetBoundsForReportNotification(IntPtr hwnd)
		{
			// The queries run on a dedicated MTA worker thread, which is disposed when this method
			// finishes.
			using var thread = new WorkerThread("UI Automation", ApartmentState.MTA);
			return await thread.InvokeAsync(() =>
			{
				var automation = (IUIAutomation6)new CUIAutomation8Class();
				var uiaElement = automation.ElementFromHandle(hwnd);
				if (uiaElement != null)
				{
					var ribbonElement = uiaElement.FindFirst(TreeScope.TreeScope_Descendants,
						automation.CreateAndCondition(
							automation.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "NetUIPanViewer"),
							automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "Lower Ribbon")));
					if (ribbonElement != null)
					{
						var tabItemElement = ribbonElement.FindFirst(TreeScope.TreeScope_Descendants,
							automation.CreateAndCondition(
								automation.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "NetUIChunk"),
								automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "TelroRia")));

						if (tabItemElement != null)
						{
							var critiqueMenuElement = tabItemElement.FindFirst(TreeScope.TreeScope_Children,
								automation.CreateOrCondition(
									automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, CritiqueItemLabel),
									automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "TelroRia")));
							if (critiqueMenuElement != null)
							{
								return ToRectangle(critiqueMenuElement.CurrentBoundingRectangle);
							}
						}
						else
						{
							var pwaButtonGroupElement = ribbonElement.FindFirst(TreeScope.TreeScope_Children,
								automation.CreateAndCondition(
									automation.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "NetUIOrderedGroup"),
									automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, _ribbonLabel)));

							if (pwaButtonGroupElement != null)
							{
								var coreTabItemElement = pwaButtonGroupElement.FindFirst(TreeScope.TreeScope_Children,
									automation.CreateAndCondition(
										automation.CreatePropertyCondition(UIA_PropertyIds.UIA_ClassNamePropertyId, "NetUIChunk"),
										automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "Core")));
								if (coreTabItemElement != null)
								{
									var coreMenuButtonElement = coreTabItemElement.FindFirst(TreeScope.TreeScope_Children,
										automation.CreateOrCondition(
											automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, CritiqueItemLabel),
											automation.CreatePropertyCondition(UIA_PropertyIds.UIA_NamePropertyId, "Core")));

									if (coreMenuButtonElement != null)
									{
										return ToRectangle(coreMenuButtonElement.CurrentBoundingRectangle);
									}
								}
							}
						}
					}
				}

				return Rectangle.Empty;
			});
		}

		/// <summary>
		/// Converts the RECT edges into a Rectangle: left 10, top 20, right 110 and bottom 60 give
		/// width 100 and height 40.
		/// </summary>
		private static Rectangle ToRectangle(tagRECT rect)
		{
			return Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
		}
	}
}
