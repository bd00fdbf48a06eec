/*
 * A templated text label whose look is chosen by a size and a type for its default style, keyed by
 * Label, to read.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
	public class Label : Control
	{
		/// <summary>
		/// Small is the default size.
		/// </summary>
		public static readonly DependencyProperty SizeProperty =
			DependencyProperty.Register("Size", typeof(LabelSize), typeof(Label), new PropertyMetadata(LabelSize.Small));
		/// <summary>
		/// Primary is the default type.
		/// </summary>
		public static readonly DependencyProperty TypeProperty =
			DependencyProperty.Register("Type", typeof(LabelType), typeof(Label), new PropertyMetadata(LabelType.Primary));
		/// <summary>
		/// Text starts empty rather than null, so templates binding to it get a string unless null
		/// is set explicitly.
		/// </summary>
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(Label), new PropertyMetadata(string.Empty));

		static Label()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(typeof(Label)));
		}

		public LabelSize Size
		{
			get { return (LabelSize)GetValue(SizeProperty); }
			set { SetValue(SizeProperty, value); }
		}

		public LabelType Type
		{
			get { return (LabelType)GetValue(TypeProperty); }
			set { SetValue(TypeProperty, value); }
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
	}
}
