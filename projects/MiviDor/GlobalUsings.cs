// The Pwa* names that 008 uses for classes that stand under Priteno* names (see PLAN.md, "One thing under two names").
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
// 004's DummyProgress and MenuActionsManager (namespace SyneDex), which the Word add-in calls as its own: one class for both
// add-ins, compiled into MelmeFen.Office.
global using DummyProgress = SyneDex.DummyProgress;
global using MenuActionsManager = SyneDex.MenuActionsManager;
// The Pwa* spelling of Priteno.Core's text object model namespace (see PLAN.md, "One thing under two names").
global using PWATextObjectModel = PRITENOTextObjectModel;
