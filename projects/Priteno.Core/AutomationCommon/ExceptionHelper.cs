using System;

namespace AutomationCommon
{
    /// <summary>
    /// Adds troubleshooting data about the editor and the foreground app to an exception's <see cref="Exception.Data"/>,
    /// which the telemetry sends along as "Data.*" properties.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Records the editor in which the exception happened: its name, app and type.
        /// </summary>
        /// <param name="exception">The exception; nothing is done when null.</param>
        /// <param name="editorInfo">The editor; nothing is done when null.</param>
        public static void SetEditorName(Exception exception, EditorInfo editorInfo)
        {
            if (exception == null || editorInfo == null)
            {
                return;
            }

            SetData(exception, EditorNameKey, editorInfo.Name);
            SetData(exception, EditorAppKey, editorInfo.App.ToString());
            SetData(exception, EditorTypeKey, editorInfo.Type.ToString());
        }

        /// <summary>
        /// Records the application that was in the foreground when the exception happened.
        /// </summary>
        /// <param name="exception">The exception; nothing is done when null.</param>
        /// <param name="process">The foreground app's process; nothing is done when null.</param>
        public static void SetForegroundApp(Exception exception, ProcessInfo process)
        {
            if (exception == null || process == null)
            {
                return;
            }

            SetData(exception, ForegroundAppKey, process.HasAppUserModelId ? process.AppUserModelId : process.FileName);
            SetData(exception, ForegroundAppNameKey, process.DisplayName);
        }

        private static void SetData(Exception exception, string key, string value)
        {
            if (value == null)
            {
                return;
            }

            try
            {
                exception.Data[key] = value;
            }
            catch (Exception)
            {
                // Some exceptions carry a read-only or otherwise restricted Data dictionary.
            }
        }

        private const string EditorNameKey = "EditorName";
        private const string EditorAppKey = "EditorApp";
        private const string EditorTypeKey = "EditorType";
        private const string ForegroundAppKey = "ForegroundApp";
        private const string ForegroundAppNameKey = "ForegroundAppName";
    }
}
