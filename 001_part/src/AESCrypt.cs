using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// Rijndael with a 256-bit block, CBC and zero padding over UTF-8 key, IV and text; the
/// ciphertext travels as Base64.
/// </summary>
public class AESCrypt {
	public string EncryptRJ256(string key, string iv, string text) {
		byte[] pData = Encoding.UTF8.GetBytes(text);
		Array.Resize(ref pData, (pData.Length + 31) / 32 * 32);
		return Convert.ToBase64String(process(true, key, iv, pData));
	}

	public string DecryptRJ256(string key, string iv, string text) {
		byte[] pData = process(false, key, iv, Convert.FromBase64String(text));
		return Encoding.UTF8.GetString(pData).TrimEnd('\0');
	}

	byte[] process(bool encrypt, string key, string iv, byte[] data) {
		BufferedBlockCipher pCipher = new BufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)));
		pCipher.Init(encrypt, new ParametersWithIV(new KeyParameter(Encoding.UTF8.GetBytes(key)), Encoding.UTF8.GetBytes(iv)));
		return pCipher.DoFinal(data);
	}
}
