/*
 * Stores a highlight's pixel rectangle, an optional absolute rectangle and the last recorded top
 * and left offsets.
 */
using System.Windows;

namespace MelmeFen.Highlights
{
	public class HighlightPosition
	{
		/// <summary>
		/// If absolutePosition is omitted, it is an all-zero Rect.
		/// </summary>
		public HighlightPosition(double pixelsLeft, double pixelsTop, double pixelsWidth, double pixelsHeight, double lastTop, double lastLeft, Rect absolutePosition = default)
		{
			LastTop = lastTop;
			LastLeft = lastLeft;
			Position = new Rect(pixelsLeft, pixelsTop, pixelsWidth, pixelsHeight);
			AbsolutePosition = absolutePosition;
		}
		public Rect Position { get; set; }

		public Rect AbsolutePosition { get; set; }

		public double LastTop { get; set; }

		public double LastLeft { get; set; }
	}
}
