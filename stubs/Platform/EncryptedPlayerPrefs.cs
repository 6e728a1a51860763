// Replacement for the outside EncryptedPlayerPrefs script: strings kept in UnityEngine.PlayerPrefs under a hashed key,
// the value XOR-ed with a key stream drawn from the key and a fixed salt, then base64, so neither reads plainly in the prefs file.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	private const string SALT = "Daltevik-EncryptedPlayerPrefs";

	public static void SetString(string key, string value)
	{
		byte[] plain = Encoding.UTF8.GetBytes(value);
		PlayerPrefs.SetString(HashKey(key), Convert.ToBase64String(Xor(plain, key)));
	}

	// null for a key never set.
	public static string GetString(string key)
	{
		string hashedKey = HashKey(key);
		if (!PlayerPrefs.HasKey(hashedKey))
		{
			return null;
		}
		byte[] stored = Convert.FromBase64String(PlayerPrefs.GetString(hashedKey));
		return Encoding.UTF8.GetString(Xor(stored, key));
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(HashKey(key));
	}

	private static string HashKey(string key)
	{
		using (SHA256 sha = SHA256.Create())
		{
			byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(SALT + ":key:" + key));
			return BitConverter.ToString(hash).Replace("-", string.Empty);
		}
	}

	// XOR with a stream of SHA-256 blocks of (salt, key, block number): the same call undoes it.
	private static byte[] Xor(byte[] data, string key)
	{
		byte[] result = new byte[data.Length];
		using (SHA256 sha = SHA256.Create())
		{
			byte[] block = null;
			for (int i = 0; i < data.Length; i++)
			{
				if (i % 32 == 0)
				{
					block = sha.ComputeHash(Encoding.UTF8.GetBytes(SALT + ":value:" + key + ":" + (i / 32)));
				}
				result[i] = (byte)(data[i] ^ block[i % 32]);
			}
		}
		return result;
	}
}
