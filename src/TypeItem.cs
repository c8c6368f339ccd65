/// <summary>
/// Marks a coin pop-up template as sprite or text.
/// </summary>
public enum TypeItem
{
	coin,
	text
}
