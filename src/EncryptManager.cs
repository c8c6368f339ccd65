using System;
using System.Text;

/// <summary>
/// Reversible text masking: XOR with a repeating key, then Base64. Decode undoes the steps in the
/// reverse order.
/// </summary>
public class EncryptManager
{
	public const string KEY = "I4LGht";

	private static EncryptManager instance;

	/// <summary>
	/// Lazy singleton; not guarded for use from several threads.
	/// </summary>
	public static EncryptManager getInstance()
	{
		if (instance == null)
		{
			instance = new EncryptManager();
		}
		return instance;
	}

	public string decode(string text)
	{
		byte[] bytes = Convert.FromBase64String(text);
		string result = xorMessage(Encoding.UTF8.GetString(bytes));
		return result;
	}

	public string encode(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(xorMessage(text));
		string result = Convert.ToBase64String(bytes);
		return result;
	}

	/// <summary>
	/// XOR is its own inverse, so the same routine serves both directions. Null input, or any
	/// exception, yields null.
	/// </summary>
	private string xorMessage(string message)
	{
		try
		{
			if (message == null)
			{
				return null;
			}
			char[] array = "I4LGht".ToCharArray();
			char[] array2 = message.ToCharArray();
			int num = array2.Length;
			int num2 = array.Length;
			char[] array3 = new char[num];
			for (int i = 0; i < num; i++)
			{
				// The key repeats by index modulo its length.
				array3[i] = (char)(array2[i] ^ array[i % num2]);
			}
			array2 = null;
			array = null;
			return new string(array3);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
