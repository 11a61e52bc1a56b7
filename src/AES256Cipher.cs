/*
 * Both methods take an input string and key, and return null.
 */
using System.Security.Cryptography;

internal class AES256Cipher
{
	public static string AES_encrypt(string Input, string key)
	{
		return null;
	}

	public static string AES_decrypt(string Input, string key)
	{
		return null;
	}
}
