using System.Threading;
using System.Threading.Tasks;
using BrideDor.PritenoService;

namespace BrideDor
{
    /// <summary>
    /// Refreshes the signed-in user's details in the background, e.g. after a document was saved or a window activated.
    /// </summary>
    public static class UserDataHelper
    {
        private static int _refreshing;

        /// <summary>Starts a refresh unless one is running.</summary>
        public static void BeginRefresh()
        {
            if (Interlocked.Exchange(ref _refreshing, 1) == 1)
            {
                return;
            }

            Task.Run(() =>
            {
                try
                {
                    AuthenticationService.Current.User.Refresh();
                }
                finally
                {
                    Interlocked.Exchange(ref _refreshing, 0);
                }
            });
        }
    }
}
