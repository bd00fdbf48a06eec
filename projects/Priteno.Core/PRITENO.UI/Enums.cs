namespace PRITENO.UI
{
	// The enums the PRITENO.UI controls name, with the values their defaults and callers use.

	public enum Symbol
	{
		People_Review,
		Book_Settings,
		Person_Feedback,
		Library
	}

	public enum Twemoji
	{
	}

	public enum ArrowDirection
	{
	}

	public enum IconButtonSize
	{
		Small
	}

	public enum PritenoLogoType
	{
		Size24
	}

	public enum LabelType
	{
		Primary
	}

	public enum LabelSize
	{
		Small
	}

	public enum BadgeType
	{
		Custom
	}

	public enum BadgeSize
	{
		Medium
	}

	public enum CheckBoxSize
	{
		Default
	}

	public enum ButtonSize
	{
		Medium
	}

	public enum ButtonIconPlacement
	{
		Left
	}
}
