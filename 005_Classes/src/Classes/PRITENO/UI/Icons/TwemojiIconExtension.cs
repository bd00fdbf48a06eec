/*
 * A markup extension that creates a new TwemojiIcon with the given Twemoji each time it is
 * evaluated.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace PRITENO.UI
{
	[MarkupExtensionReturnType(typeof(TwemojiIcon))]
	public class TwemojiIconExtension : MarkupExtension
	{
		public TwemojiIconExtension()
		{
		}

		public TwemojiIconExtension(Twemoji twemoji)
		{
			Twemoji = twemoji;
		}

		/// <summary>
		/// Links this property to the constructor parameter so positional markup syntax can set it.
		/// </summary>
		[ConstructorArgument("twemoji")]
		public Twemoji Twemoji { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new TwemojiIcon
			{
				Twemoji = Twemoji
			};
		}
	}
}
