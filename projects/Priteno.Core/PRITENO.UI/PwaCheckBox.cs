namespace PRITENO.UI
{
	/// <summary>The XAML's name for <see cref="PritenoCheckBox"/>: it takes that class's default style.</summary>
	public class PwaCheckBox : PritenoCheckBox
	{
	}
}
