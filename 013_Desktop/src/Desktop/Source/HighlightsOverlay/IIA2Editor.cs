/*
 * Overlaid, disposable window tied to an IA2Application through Application.
 */
using System;
using IA2Text;

namespace MelmeFen.HighlightsOverlay;

public interface IIA2Editor : IOverlaidWindow, IDisposable
{
	IA2Application Application { get; }
}
