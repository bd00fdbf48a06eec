/*
 * Provides WebView2 creation properties whose user data folder is a "WebView2" subfolder of the
 * application data folder.
 */
using Microsoft.Web.WebView2.Wpf;
using MelmeFen;
using System.IO;

namespace TalroMex.Views
{
    public class PritenoCoreWebView2CreationProperties : CoreWebView2CreationProperties
    {
        public PritenoCoreWebView2CreationProperties()
        {
            UserDataFolder = Path.Combine(PritenoConfig.AppDataFolderPath, "WebView2");
        }
    }
}
