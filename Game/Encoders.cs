using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The hashes and ciphers the server protocol and the saved values use. Text is UTF-8.
/// </summary>
public static class Encoders
{
	/// <summary>
	/// MD5 of the UTF-8 text as 32 lower-case hex digits, the form the request signatures send
	/// and DataAccess stores beside each saved value.
	/// </summary>
	public static string Md5Sum(string input)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
		StringBuilder sb = new StringBuilder(32);
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		return sb.ToString();
	}

	/// <summary>
	/// DES (CBC, PKCS7) with the first 8 bytes of the key as key and IV; the result is base64.
	/// </summary>
	public static string EncryptDES(string text, string key)
	{
		using (DES des = CreateDES(key))
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>
	/// Reverses EncryptDES with the same key; text that is not base64 or not encrypted with that
	/// key throws.
	/// </summary>
	public static string DecryptDES(string text, string key)
	{
		using (DES des = CreateDES(key))
		{
			byte[] data = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}

	/// <summary>
	/// Undoes the URL escaping (%XX) of a text the server sends inside a URL-safe field, such as
	/// a picture address or a base64 name.
	/// </summary>
	public static string TheTurn(string s)
	{
		return Uri.UnescapeDataString(s);
	}

	private static DES CreateDES(string key)
	{
		byte[] k = new byte[8];
		byte[] b = Encoding.UTF8.GetBytes(key);
		Array.Copy(b, k, Math.Min(b.Length, 8));
		DES des = DES.Create();
		des.Key = k;
		des.IV = k;
		return des;
	}
}
