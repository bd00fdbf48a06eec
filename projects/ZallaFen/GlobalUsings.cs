// The Pwa* names that the desktop app's code uses for classes that stand under Priteno* names.
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PwaConfig = MelmeFen.PritenoConfig;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
