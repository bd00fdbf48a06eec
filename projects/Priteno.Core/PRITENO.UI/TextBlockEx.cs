using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PRITENO.UI
{
	/// <summary>A TextBlock whose inlines can be bound (<see cref="InlinesSource"/>): the widget's tips give their texts as inlines.</summary>
	public class TextBlockEx : TextBlock
	{
		public static readonly DependencyProperty InlinesSourceProperty =
			DependencyProperty.Register("InlinesSource", typeof(IEnumerable<Inline>), typeof(TextBlockEx), new PropertyMetadata(null, OnInlinesSourceChanged));

		public IEnumerable<Inline> InlinesSource
		{
			get { return (IEnumerable<Inline>)GetValue(InlinesSourceProperty); }
			set { SetValue(InlinesSourceProperty, value); }
		}

		private static void OnInlinesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Clearing first frees the old inlines (an inline has one parent), so that a page shown again can take them back.
			var inlines = ((TextBlockEx)d).Inlines;
			inlines.Clear();
			if (e.NewValue is IEnumerable<Inline> source)
			{
				inlines.AddRange(source);
			}
		}
	}
}
