using System;
using System.Collections.Generic;
using AutomationCommon;
using IA2Text;
using UIAText;
using UIAutomationClient;

namespace ZallaFen
{
    /// <summary>
    /// Tells, for a focused editor, which app hosts it and what kind of editor it is (<see cref="EditorInfo"/>).
    /// </summary>
    internal static class EditorInfoHelper
    {
        private const int UIA_DocumentControlTypeId = 50030;

        // By the process' name (no extension).
        private static readonly Dictionary<string, EditorApp> _appsByProcess = new(StringComparer.OrdinalIgnoreCase)
        {
            ["WINWORD"] = EditorApp.Word,
            ["OUTLOOK"] = EditorApp.Outlook,
            ["ONENOTE"] = EditorApp.OneNote,
            ["HxOutlook"] = EditorApp.Mail,
            ["soffice.bin"] = EditorApp.LibreOffice,
            ["soffice"] = EditorApp.LibreOffice,
            ["chrome"] = EditorApp.CHROME,
            ["msedge"] = EditorApp.EDGE,
            ["firefox"] = EditorApp.Firefox,
            ["thunderbird"] = EditorApp.Thunderbird,
            ["Teams"] = EditorApp.Teams,
            ["ms-teams"] = EditorApp.Teams,
            ["slack"] = EditorApp.Slack,
            ["Notion"] = EditorApp.Notion,
            ["ClickUp"] = EditorApp.ClickUp,
            ["Quip"] = EditorApp.Quip,
            ["Slite"] = EditorApp.Slite,
            ["Obsidian"] = EditorApp.Obsidian,
            ["TabNine"] = EditorApp.TabNine,
            ["Code"] = EditorApp.VSCode,
            ["olk"] = EditorApp.OutlookMail,
        };

        /// <summary>An IA2 editor (a web or LibreOffice text field).</summary>
        public static EditorInfo GetEditorInfo(Accessible2Info element, AutomationElementInfo parentWindow, ProcessInfo process)
        {
            var app = GetApp(process);
            var type = app == EditorApp.Thunderbird && element.Role == 0x0F // ROLE_SYSTEM_DOCUMENT: the compose body
                ? EditorType.Email
                : EditorType.Ordinary;
            return new EditorInfo(type, app, null, process, GetHtmlEditorType(element, app));
        }

        /// <summary>
        /// The editor info <see cref="IA2Application.Create"/> takes for <paramref name="element"/>: <paramref name="editorInfo"/> with the type
        /// of the element's framework (Chrome, Gecko, LibreOffice), which the IA2 text model goes by.
        /// </summary>
        public static EditorInfo GetIA2ApplicationEditorInfo(Accessible2Info element, EditorInfo editorInfo)
        {
            var type = element.Framework switch
            {
                IA2Framework.Chrome => EditorType.Chrome,
                IA2Framework.Gecko => EditorType.Gecko,
                IA2Framework.LibreOffice => EditorType.LibreOffice,
                _ => editorInfo.Type
            };
            return new EditorInfo(type, editorInfo.App, editorInfo.Name, editorInfo.Process, editorInfo.HtmlEditorType);
        }

        /// <summary>A UIA editor (a native text control or document).</summary>
        public static EditorInfo GetEditorInfo(AutomationElementInfo element, AutomationElementInfo parentWindow, ProcessInfo process)
        {
            var app = GetApp(process);
            if (app == EditorApp.Outlook)
            {
                return new EditorInfo(element.ControlType == UIA_DocumentControlTypeId ? EditorType.Document : EditorType.Header, app, null, process);
            }

            if (string.Equals(process.Name, "devenv", StringComparison.OrdinalIgnoreCase))
            {
                return new EditorInfo(EditorType.Custom, app, null, process);
            }

            return element.ControlType switch
            {
                UIA_DocumentControlTypeId => new EditorInfo(EditorType.Document, app, null, process),
                UIA_ControlTypeIds.UIA_EditControlTypeId => new EditorInfo(EditorType.Text, app, null, process),
                _ => null
            };
        }

        internal static EditorApp GetApp(ProcessInfo process) =>
            process.Name != null && _appsByProcess.TryGetValue(process.Name, out var app) ? app : EditorApp.Unknown;

        internal static HtmlEditorType GetHtmlEditorType(Accessible2Info element, EditorApp app)
        {
            if (element.IsTag("input")) return HtmlEditorType.Input;
            if (element.IsTag("textarea")) return HtmlEditorType.Textarea;
            if (element.HasClass("ql-editor")) return HtmlEditorType.Quill;
            // Teams' own (native) fields carry no HTML tag; its web editor is the modern one.
            if (app == EditorApp.Teams) return element.GetAttribute("tag") == null ? HtmlEditorType.Native : HtmlEditorType.Modern;
            return HtmlEditorType.Default;
        }
    }
}
