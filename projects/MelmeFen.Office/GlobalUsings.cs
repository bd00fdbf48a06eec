// The Pwa* spelling of Priteno.Core's text object model namespace.
global using PWATextObjectModel = PRITENOTextObjectModel;
