/*
 * Produces the ribbon XML that Outlook asks for under a given ribbon ID. Build maps the ID to an
 * embedded XML resource and loads it. It then swaps that resource's element with id TelroRiaTab
 * for a tab that BuildTelroRiaTab assembles from a separate resource plus dynamic report buttons
 * grouped by group name. The assembled tab is built on first use and cached in _pwaTabNode, so
 * later Build calls on the same instance reuse it. Any exception during parsing or replacement is
 * logged and the raw resource text is returned instead.
 */
using log4net;
using ManagedOffice;
using BrideDor;
using CalnoVex;
using EvleLio;
using EvleLio.Common.MainRibbonMnu;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace SyneDex.Ribbons
{
    internal class CustomUIBuilder
    {
        /// <summary>
        /// Cache behind TelroRiaTab; it stays null until the first Build call that reaches the
        /// replacement step.
        /// </summary>
        private XElement _pwaTabNode;
        private XElement TelroRiaTab => _pwaTabNode ?? (_pwaTabNode = BuildTelroRiaTab());

        public string Build(string ribbonID)
        {
            var fileName = GetFileName(ribbonID);
            // Ribbon IDs that GetFileName does not know yield null, so Build returns null and
            // supplies no XML for that ribbon.
            if (fileName == null) return null;

            var xml = GetResourceText($"SyneDex.Ribbons.{fileName}.xml");
            try
            {
                var xDocument = XDocument.Parse(xml);

                // If the resource has no element with this id, tabNode is null and the next line
                // throws, which sends control to the catch below.
                var tabNode = GetElementById(xDocument, "TelroRiaTab");
                tabNode.ReplaceWith(TelroRiaTab);

                return xDocument.ToString();
            }
            catch (Exception ex)
            {
                GlobalExceptionHandler.LogError(ex);
                // Returns the resource text as loaded, without the dynamic tab, so the caller
                // still gets ribbon XML after a failure.
                return xml;
            }
        }


        private XElement BuildTelroRiaTab()
        {
            var xDocument = XDocument.Parse(
                GetResourceText("SyneDex.Ribbons.TelroRiaTab.xml")
            );
            var ns = xDocument.Root.GetDefaultNamespace();

            var tabNode = GetElementById(xDocument, "TelroRiaTab");

            // New groups are inserted just before this node, so they appear ahead of Others, in
            // the order in which GroupBy first meets each group name.
            var othersNode = GetElementById(tabNode, "Others");
            var dynItems = MainRibbonMenuUtil.GetDynMenuItems(
                PwaSettings.Instance.IsEnterprise,
                PwaSettings.Instance.ShowFinancialReport,
                false
            );
            foreach (var groupDynItems in dynItems.GroupBy(x => x.group))
            {
                // The search covers the whole resource, so a group already declared in the XML
                // receives the dynamic buttons and no duplicate group is created.
                var groupNode = GetElementById(xDocument, groupDynItems.Key);
                if (groupNode == null)
                {
                    groupNode = new XElement(ns + "group",
                                    new XAttribute("id", groupDynItems.Key),
                                    new XAttribute("label", groupDynItems.Key),
                                    new XAttribute("getImage", "GetGroupImage")
                                );

                    // Only the Plagiarism group gets a visibility callback; other groups created
                    // here carry no getVisible attribute.
                    if (groupDynItems.Key == "Plagiarism")
                    {
                        groupNode.SetAttributeValue("getVisible", "Plagiarism_GetVisible");
                    }

                    othersNode.AddBeforeSelf(groupNode);
                }

                foreach (var item in groupDynItems)
                {
                    // Attribute values such as HasDocument, GetButtonImage and RunReport name
                    // ribbon callbacks. The tag joins id and name with a semicolon, so id R1 and
                    // name Sales give R1;Sales.
                    var buttonNode = new XElement(ns + "button",
                                            new XAttribute("id", item.id),
                                            new XAttribute("label", item.name),
                                            new XAttribute("size", "large"),
                                            new XAttribute("supertip", item.title),
                                            new XAttribute("getEnabled", "HasDocument"),
                                            new XAttribute("getImage", "GetButtonImage"),
                                            new XAttribute("tag", item.id + ";" + item.name),
                                            new XAttribute("onAction", "RunReport")
                                        );
                    groupNode.Add(buttonNode);
                }
            }
            return tabNode;
        }

        /// <summary>
        /// Returns the first descendant in document order whose id attribute equals id, or null if
        /// there is none; elements without an id cast to null and never match a non-null id.
        /// </summary>
        private static XElement GetElementById(XContainer container, string id)
        {
            return container
                .Descendants()
                .FirstOrDefault(x => (string) x.Attribute("id") == id);
        }

        private static string GetFileName(string ribbonID)
        {
            switch (ribbonID)
            {
                case "Microsoft.Outlook.Explorer":
                    // Outlook 2013 and newer get the v15 variant of the Explorer resource.
                    return OfficeVersion.Is2013OrNewer ? "Explorer.v15" : "Explorer";
                case "Microsoft.Outlook.Mail.Compose":
                    return "Mail.Compose";
                default:
                    return null;
            }
        }

        private static string GetResourceText(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resources = assembly.GetManifestResourceNames();

            for (var i = 0; i < resources.Length; ++i)
            {
                // Names are compared without regard to case; when nothing matches, the loop ends
                // and the method returns null.
                if (string.Compare(resourceName, resources[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The using block disposes the reader, and with it the resource stream, once
                    // the text has been read.
                    using (var resourceReader = new StreamReader(assembly.GetManifestResourceStream(resources[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }

            return null;
        }
    }
}
