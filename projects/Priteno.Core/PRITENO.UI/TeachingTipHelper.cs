using System;
using System.Windows;
using MelmeFen.Dpi;

namespace PRITENO.UI
{
	public static class TeachingTipHelper
	{
		/// <summary>
		/// Opens the tip beside the given screen bounds. The DPI context block, if any, is in force while the popup
		/// opens and is disposed after.
		/// </summary>
		public static void ShowAt(TeachingTip tip, Rect targetBounds, DpiContextBlock dpiContext)
		{
			if(tip == null)
			{
				throw new ArgumentNullException(nameof(tip));
			}

			try
			{
				tip.TargetBounds = targetBounds;
				tip.IsOpen = true;
			}
			finally
			{
				dpiContext?.Dispose();
			}
		}
	}
}
