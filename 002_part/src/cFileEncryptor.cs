using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts the game's text data files under a key string.
/// File layout: [16-byte random IV][AES-256-CBC ciphertext, PKCS7 padding][32-byte HMAC-SHA256 of
/// IV and ciphertext]. The AES key is SHA-256("enc:" + key) and the HMAC key SHA-256("mac:" + key),
/// both over the UTF-8 bytes. The text inside is UTF-8, one value a line.
/// </summary>
public static class cFileEncryptor
{
	const int IV_SIZE	= 16;
	const int MAC_SIZE	= 32;

	/// <summary>
	/// Reads the whole stream and checks it before returning a reader on the plain text. A file
	/// written under another key, or a damaged or truncated one, throws CryptographicException
	/// here. The source stream stays open; the caller closes it.
	/// </summary>
	public static StreamReader DecryptFileData(Stream source, string key)
	{
		MemoryStream copy = new MemoryStream();
		source.CopyTo(copy);
		byte[] data = copy.ToArray();

		if(data.Length < IV_SIZE + 16 + MAC_SIZE)
		{
			throw new CryptographicException("cFileEncryptor: data is too short to be an encrypted file (" + data.Length + " bytes)");
		}

		int cipherLength = data.Length - IV_SIZE - MAC_SIZE;
		byte[] expected;
		using(HMACSHA256 hmac = new HMACSHA256(DeriveKey("mac:", key)))
		{
			expected = hmac.ComputeHash(data, 0, IV_SIZE + cipherLength);
		}
		if(!CryptographicOperations.FixedTimeEquals(expected, new ReadOnlySpan<byte>(data, IV_SIZE + cipherLength, MAC_SIZE)))
		{
			throw new CryptographicException("cFileEncryptor: wrong key or damaged file");
		}

		byte[] iv = new byte[IV_SIZE];
		Buffer.BlockCopy(data, 0, iv, 0, IV_SIZE);
		byte[] plain;
		using(Aes aes = Aes.Create())
		{
			aes.Key = DeriveKey("enc:", key);
			plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, IV_SIZE, cipherLength), iv, PaddingMode.PKCS7);
		}
		return new StreamReader(new MemoryStream(plain, false), new UTF8Encoding(false));
	}

	/// <summary>
	/// A writer whose text is encrypted into target when the writer is closed or disposed
	/// (StreamWriter.Close closes the stream it writes to, which writes the file and then closes
	/// target). Nothing reaches target before that.
	/// </summary>
	public static StreamWriter EncryptFileData(FileStream target, string key)
	{
		return new StreamWriter(new EncryptingStream(target, key), new UTF8Encoding(false));
	}

	static byte[] DeriveKey(string purpose, string key)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(purpose + (key ?? string.Empty)));
	}

	// Collects the plain text in memory and writes the encrypted file to the target stream when
	// closed.
	class EncryptingStream : MemoryStream
	{
		Stream	m_Target;
		string	m_Key;
		bool	m_Written;

		public EncryptingStream(Stream target, string key)
		{
			m_Target	= target;
			m_Key		= key;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && !m_Written)
			{
				m_Written = true;
				byte[] iv = RandomNumberGenerator.GetBytes(IV_SIZE);
				byte[] cipher;
				using(Aes aes = Aes.Create())
				{
					aes.Key = DeriveKey("enc:", m_Key);
					cipher = aes.EncryptCbc(ToArray(), iv, PaddingMode.PKCS7);
				}
				byte[] mac;
				using(HMACSHA256 hmac = new HMACSHA256(DeriveKey("mac:", m_Key)))
				{
					hmac.TransformBlock(iv, 0, iv.Length, null, 0);
					hmac.TransformFinalBlock(cipher, 0, cipher.Length);
					mac = hmac.Hash;
				}
				m_Target.Write(iv, 0, iv.Length);
				m_Target.Write(cipher, 0, cipher.Length);
				m_Target.Write(mac, 0, mac.Length);
				m_Target.Flush();
				m_Target.Close();
			}
			base.Dispose(disposing);
		}
	}
}
