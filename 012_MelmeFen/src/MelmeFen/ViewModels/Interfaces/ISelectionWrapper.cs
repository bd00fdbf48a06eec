/*
 * Produces a text position map, reporting through an IProgress, with a cancellation token and a
 * check-only flag.
 */
using System;
using System.Threading;
using MelmeFen.TextPositionMaps;
using MelmeFen.UserInteractions;

namespace MelmeFen.ViewModels.Interfaces
{
    public interface ISelectionWrapper : IDisposable
    {
        ITextPositionMap GetText(IProgress progress, CancellationToken ct = default(CancellationToken), bool isCheckOnly = false);
    }
}
