/*
 * Disposable event source for position changes, scrolling and mouse-button presses at points, with
 * a Refresh method for the owner to call.
 */
using System;
using System.Drawing;

namespace MelmeFen.Utils;

public interface ITextEditorListener : IDisposable
{
	event EventHandler<PositionChangedEventArgs> PositionChanged;

	event EventHandler<ScrollEventArgs> Scroll;

	event EventHandler<Point> MouseLeftButtonDown;

	event EventHandler<Point> MouseLeftButtonUp;

	event EventHandler<Point> MouseRightButtonDown;

	void Refresh();
}
