/// <summary>
/// Two directions; by default Right is 0 and Left is 1.
/// </summary>
public enum TypeRotate
{
	Right,
	Left
}
