/*
 * A markup extension that creates a fresh Icon with the given Symbol, so markup can write the
 * symbol inline or positionally.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace PRITENO.UI
{
	[MarkupExtensionReturnType(typeof(Icon))]
	public class IconExtension : MarkupExtension
	{
		public IconExtension()
		{
		}

		public IconExtension(Symbol symbol)
		{
			Symbol = symbol;
		}

		/// <summary>
		/// Ties this property to the constructor parameter so positional syntax and serializers can
		/// map it.
		/// </summary>
		[ConstructorArgument("symbol")]
		public Symbol Symbol { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new Icon
			{
				Symbol = Symbol
			};
		}
	}
}
