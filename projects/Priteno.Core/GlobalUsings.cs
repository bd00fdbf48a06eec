// The Pwa* names that the code uses for classes that stand under Priteno* names.
global using PWAProduct = SyvaVo.PRITENOProduct;
global using PwaApiFactory = BrideDor.PritenoService.PritenoApiFactory;
global using PWATextObjectModel = PRITENOTextObjectModel;
global using PwaConfig = MelmeFen.PritenoConfig;
global using PwaService = BrideDor.PritenoService.PritenoService;
global using PwaSettings = BrideDor.PritenoSettings;
