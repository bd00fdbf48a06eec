/*
 * Option sets for a rephrase request. A disposable base holds the analysis context and the
 * selection; one subclass adds model, context, initiating tag and sentence position, and the other
 * adds smart template options. All properties are init-only.
 */
using System;
using MelmeFen.ViewModels.Tags;
using PRITENOTextObjectModel;

namespace MelmeFen.Rephrase
{
    public class RephraseOptions : RephraseOptionsBase
    {
        public string Model { get; init; }
        public string Context { get; init; }

        public DocTagViewModel InitiatingTag { get; init; }

        public int? SentenceCount { get; init; }

        public int? CurrentSentenceIndex { get; init; }
    }

    public class ExtendedRephraseOptions : RephraseOptionsBase
    {
        public SmartTemplate.SmartTemplateOptions SmartTemplateOptions { get; init; }
    }

    public abstract class RephraseOptionsBase : IDisposable
    {
        public IAnalysisContext AnalysisContext { get; init; }
        public IRange Selection { get; init; }

        public bool LeaveSelectionAlive { get; init; }

        public void Dispose()
        {
            // Disposal of the selection is queued on its own TaskRunner rather than run inline,
            // and is skipped when LeaveSelectionAlive is set.
            if (Selection != null && !LeaveSelectionAlive)
                Selection.TaskRunner.BeginInvoke(Selection.Dispose);
        }
    }
}
