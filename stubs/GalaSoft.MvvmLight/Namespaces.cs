// Stand-in for MvvmLightLibs (the package is not served here): two namespaces that files import without using a
// type of them; each holds a type so that the imports resolve.
namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
    }
}

namespace GalaSoft.MvvmLight.Views
{
    public interface INavigationService
    {
    }
}
