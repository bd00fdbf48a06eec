// The Pwa* names that the Outlook add-in's code uses for classes that stand under Priteno* names.
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
global using PWATextObjectModel = PRITENOTextObjectModel;
