/*
 * Bundles the services an analysis uses: realtime API, user interactions, document settings, user,
 * text task runner, overlaid window and a rephrase flag.
 */
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime;
using MelmeFen.UserInteractions;
using PRITENOTextObjectModel;

namespace MelmeFen
{
    public interface IAnalysisContext
    {
        IRealtimeApi RealtimeApi { get; }
        IUserInteractions Interactions { get; }
        IDocumentSettings DocumentSettings { get; }
        IUser User { get; }
        ITaskRunner TextTaskRunner { get; }
        IOverlaidWindow Window { get; }
        bool AllowRephraseAndSparks { get; }
    }
}
