/*
 * A lazily created singleton. decode turns Base64 into UTF-8 text and XORs each character with the
 * repeating KEY. encode applies the same XOR first and Base64 second. Callers use the decoded
 * results as coroutine, tag and animation names.
 */
using System;
using System.Text;

public class EncryptManager
{
	public const string KEY = "I4LGht";

	private static EncryptManager instance;

	/// <summary>
	/// There is no locking. The first caller creates the shared instance.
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
		return xorMessage(Encoding.UTF8.GetString(bytes));
	}

	public string encode(string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(xorMessage(text));
		return Convert.ToBase64String(bytes);
	}

	private string xorMessage(string message)
	{
		try
		{
			if (message == null)
			{
				return null;
			}
			char[] keyChars = KEY.ToCharArray();
			char[] messageChars = message.ToCharArray();
			int length = messageChars.Length;
			int keyLength = keyChars.Length;
			char[] result = new char[length];
			for (int i = 0; i < length; i++)
			{
				// The key index wraps, so with the 6-character KEY, message character 6 reuses key
				// character 0.
				result[i] = (char)(messageChars[i] ^ keyChars[i % keyLength]);
			}
			return new string(result);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
