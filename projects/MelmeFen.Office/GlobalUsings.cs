// The Pwa* spelling of Priteno.Core's text object model namespace (see PLAN.md, "One thing under two names").
global using PWATextObjectModel = PRITENOTextObjectModel;
