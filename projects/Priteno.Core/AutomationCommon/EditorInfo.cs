using System;
using IA2Text;

namespace AutomationCommon
{
    /// <summary>
    /// Describes the editor the app is attached to: what kind of editor it is, which application hosts it,
    /// its display name and the process it belongs to. Built once when the editor is attached and read by
    /// the UIA and IA2 text object models.
    /// </summary>
    public class EditorInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorInfo"/> class.
        /// </summary>
        /// <param name="type">The kind of editor.</param>
        /// <param name="app">The application that hosts the editor.</param>
        /// <param name="name">The editor's display name (e.g. the application name shown to the user);
        /// when null, the process' display name is used.</param>
        /// <param name="process">The (app) process the editor belongs to.</param>
        /// <param name="htmlEditorType">The kind of HTML editor, for web editors; null otherwise.</param>
        /// <exception cref="ArgumentNullException"><paramref name="process"/> is null.</exception>
        public EditorInfo(EditorType type, EditorApp app, string name, ProcessInfo process, HtmlEditorType? htmlEditorType = null)
        {
            Process = process ?? throw new ArgumentNullException(nameof(process));
            Type = type;
            App = app;
            HtmlEditorType = htmlEditorType;
            Name = string.IsNullOrEmpty(name) ? process.DisplayName : name;
        }

        /// <summary>
        /// Gets the kind of editor.
        /// </summary>
        public EditorType Type { get; }

        /// <summary>
        /// Gets the application that hosts the editor.
        /// </summary>
        public EditorApp App { get; }

        /// <summary>
        /// Gets the kind of HTML editor for web editors, or null when the editor is not an HTML editor or its kind is unknown.
        /// </summary>
        public HtmlEditorType? HtmlEditorType { get; }

        /// <summary>
        /// Gets the editor's display name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the (app) process the editor belongs to.
        /// </summary>
        public ProcessInfo Process { get; }
    }
}
