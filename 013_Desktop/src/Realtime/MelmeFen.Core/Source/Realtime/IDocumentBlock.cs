/*
 * Disposable, comparable document block that also exposes its underlying UIARange.
 */
using System;
using UIAText;

namespace MelmeFen.Realtime;

internal interface IUIADocumentBlock : IDocumentBlock, IDisposable, IDocumentRange, IComparable<IDocumentBlock>
{
	UIARange Range { get; }
}
