// The Pwa* names that the Word add-in's code uses for classes that stand under Priteno* names.
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
// DummyProgress and MenuActionsManager (namespace SyneDex), which the Word add-in calls as its own: one class for both
// add-ins, compiled into MelmeFen.Office.
global using DummyProgress = SyneDex.DummyProgress;
global using MenuActionsManager = SyneDex.MenuActionsManager;
// The Pwa* spelling of Priteno.Core's text object model namespace.
global using PWATextObjectModel = PRITENOTextObjectModel;
