using System.Threading.Tasks;
using Microsoft.Web.WebView2.Wpf;
using TalroMex.Views;

namespace BrideDor.Views.Controls
{
    /// <summary>The WebView2 browser control, with its user data in the program's own folder (not beside Office's executable).</summary>
    public class PwaWebView2 : WebView2
    {
        public PwaWebView2()
        {
            CreationProperties = new PritenoCoreWebView2CreationProperties();
        }

        /// <summary>Creates the browser (CoreWebView2) once.</summary>
        public Task EnsureInitializedAsync() => EnsureCoreWebView2Async();
    }
}
