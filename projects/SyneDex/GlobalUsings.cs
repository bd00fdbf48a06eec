// The Pwa* names that 004 uses for classes that stand under Priteno* names (see PLAN.md, "One thing under two names").
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
global using PWATextObjectModel = PRITENOTextObjectModel;
