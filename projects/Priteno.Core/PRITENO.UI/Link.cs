using System.Windows;

namespace PRITENO.UI
{
	public class Link : PritenoButtonBase
	{
		static Link()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Link), new FrameworkPropertyMetadata(typeof(Link)));
		}
	}
}
