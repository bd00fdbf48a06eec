using System.Windows.Controls;

namespace BrideDor.Views.Controls
{
    /// <summary>The program's push button.</summary>
    public class PwaButton : Button
    {
    }
}
