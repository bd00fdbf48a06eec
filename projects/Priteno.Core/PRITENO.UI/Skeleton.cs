using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
	/// <summary>The grey placeholder shown while content loads.</summary>
	public class Skeleton : Control
	{
		static Skeleton()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Skeleton), new FrameworkPropertyMetadata(typeof(Skeleton)));
		}
	}
}
