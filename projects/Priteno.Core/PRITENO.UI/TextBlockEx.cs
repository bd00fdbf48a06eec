using System.Windows.Controls;

namespace PRITENO.UI
{
	public class TextBlockEx : TextBlock
	{
	}
}
