/*
 * Reads the ribbon menu definition from an embedded JSON resource and hands out filtered copies of
 * its items. The JSON is deserialized on the first read of AllMenuItems and cached for the life of
 * the process. GetDynMenuItems walks that cached array, drops the items FilterAvailableReports
 * rejects, and returns new item objects with null strings replaced by empty strings, so callers
 * never receive the cached instances. LoadImageFromResource picks a dark or light folder and
 * returns the image, or null when the resource is missing or loading fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace EvleLio.Common.MainRibbonMnu
{
    public class MainRibbonMenuUtil
    {
        /// <summary>
        /// Lazy delays the resource read until first use and runs the loader once; with the default
        /// thread-safety mode, an exception from the loader is cached and rethrown on every later
        /// read.
        /// </summary>
        private static readonly Lazy<MainRibbonMenuDynItem[]> _allMenuItems =
            new Lazy<MainRibbonMenuDynItem[]>(LoadAllMenuItems);

        public static IReadOnlyList<MainRibbonMenuDynItem> AllMenuItems => _allMenuItems.Value;

        public static List<MainRibbonMenuDynItem> GetDynMenuItems(bool isEnterprise, bool showFinancialReport, bool showCritiqueReport)
        {
            var items = new List<MainRibbonMenuDynItem>();
            foreach (var item in AllMenuItems)
            {
                if (FilterAvailableReports(isEnterprise, showFinancialReport, showCritiqueReport, item))
                    continue;

                var mrmResItem = new MainRibbonMenuDynItem
                {
                    hotkey = item.hotkey ?? "",
                    id = item.id ?? "",
                    name = item.name ?? "",
                    title = item.title ?? "",
                    group = item.group ?? "",
                    label = item.label,
                };
                items.Add(mrmResItem);
            }

            return items;
        }

        /// <summary>
        /// Returns true when the item must be skipped. In enterprise mode only the plagiarism item
        /// is dropped and both flags are ignored. Otherwise the financial and critique items are
        /// dropped when their flag is false. Ids are compared with lowercased enum names such as
        /// "financial", so ids in the JSON must be lowercase to match.
        /// </summary>
        private static bool FilterAvailableReports(bool isEnterprise, bool showFinancialReport, bool showCritiqueReport, MainRibbonMenuDynItem menuItem)
        {
            var id = menuItem.id;
            if (isEnterprise)
            {
                return id == EnumMainRibbonActions.Plagiarism.ToString().ToLower();
            }

            return (
                id == EnumMainRibbonActions.Financial.ToString().ToLower() && !showFinancialReport
                ||
                id == EnumMainRibbonActions.Critique.ToString().ToLower() && !showCritiqueReport
            );
        }

        public static Image LoadImageFromResource(string imageFile, bool useDarkMode)
        {
            try
            {
                var templateFolder = useDarkMode
                    ? "dark"
                    : "light";

                // For example, imageFile "check.png" in dark mode gives
                // "Graphics.toolpane.dark.check.png", and ReadResourceAsStream then adds the
                // assembly name in front of it.
                using (var stream = ReadResourceAsStream("Graphics.toolpane." + templateFolder + '.' + imageFile))
                {
                    if (stream != null)
                    {
                        return Image.FromStream(stream);
                    }
                } 

                return null;
            }
            catch (Exception ex)
            {
                CalnoVex.GlobalExceptionHandler.LogError(ex);
                return null;
            }
        }

        private static Stream ReadResourceAsStream(string name)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when no resource has this exact name.
            return assembly.GetManifestResourceStream(assembly.GetName().Name + "." + name);
        }

        private static string ReadResourceAsString(string name)
        {
            // When the resource is missing, the stream is null and the StreamReader constructor
            // throws ArgumentNullException.
            using (var stream = ReadResourceAsStream(name))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        private static MainRibbonMenuDynItem[] LoadAllMenuItems()
        {
            var result = JsonConvert.DeserializeObject<MainRibbonMenuDynItem[]>(
                ReadResourceAsString("ResourceFiles.MainRibbonStructure.json"));
            return result;
        }
    }
}
