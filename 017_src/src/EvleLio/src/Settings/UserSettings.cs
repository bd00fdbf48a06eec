/*
 * User settings stored as XML: task pane widths, the update URL and the time metrics were last
 * posted.
 */
using System;
using System.Xml.Serialization;

namespace EvleLio.Settings
{
    [XmlRoot(ElementName = "UserSettings")]
    public class UserSettings
    {
        private const string DefaultUpdateUrl = "https://cdn.addin-updates.example/officeaddon/releasev3.2";

        [XmlElement("TaskPaneWordWidth")]
        public int TaskPaneWordWidth { get; set; } = 350;
        
        [XmlElement("TaskPaneOutlookWidth")]
        public int TaskPaneOutlookWidth { get; set; } = 350;
        
        [XmlElement("UpdateURL")]
        public string UpdateURL { get; set; }
        /// <summary>
        /// Has no setter, so XmlSerializer neither writes nor reads it. It returns the stored URL
        /// only when that URL is non-empty and not one of the known defaults; otherwise it returns
        /// the current default. For example, a stored ".../releasev3" gives DefaultUpdateUrl.
        /// </summary>
        public string OverrideUpdateUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(UpdateURL) && !IsDefaultUpdateUrl(UpdateURL))
                {
                    return UpdateURL;
                }
                return DefaultUpdateUrl;
            }
        }

        [XmlElement("LastMetricsPostTime")]
        public DateTime? LastMetricsPostTime { get; set; }

        private static bool IsDefaultUpdateUrl(string url)
        {
            // This is an exact, case-sensitive comparison, so a URL with a trailing slash counts
            // as custom.
            if (url == DefaultUpdateUrl
                || url == "http://addin-updates.example/addon"
                || url == "https://cdn.addin-updates.example/officeaddon/release"
                || url == "https://cdn.addin-updates.example/officeaddon/releasev3"
                || url == "https://cdn.addin-updates.example/officeaddon/beta")
            {
                return true;
            }

            return false;
        }
    }
}
