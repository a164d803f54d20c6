/*
 * Encrypts text with a BouncyCastle AEAD cipher chosen by a G lookup. It uses the raw UTF-8 bytes
 * of the key and IV strings, so their byte lengths must suit that cipher.
 */
namespace Pelralix.TradeTiger.Global
{
  using Org.BouncyCastle.Crypto;
  using Org.BouncyCastle.Crypto.Engines;
  using Org.BouncyCastle.Crypto.Modes;
  using Org.BouncyCastle.Crypto.Parameters;
  using Org.BouncyCastle.Security;
  using System;
  using System.Text;
  using Global = Pelralix.TradeTiger.Global.Utility;

  public class AesGCM
  {
    public static string Encrypt(string plainText, string strSecretKey, string strIV)
    {
      byte[] KEY = Encoding.UTF8.GetBytes(strSecretKey);
      byte[] IV = Encoding.UTF8.GetBytes(strIV);
      IBufferedCipher cipher = CipherUtilities.GetCipher(Global.G("AesGCM.Format1"));

      // 128 is the authentication tag size in bits; null means no associated data is
      // authenticated.
      AeadParameters keyParam = new AeadParameters(new KeyParameter(KEY), 128, IV, null);

      cipher.Init(true, keyParam);

      byte[] plaintBytes = Encoding.UTF8.GetBytes(plainText);

      byte[] encryptedBytes = new byte[cipher.GetOutputSize(plaintBytes.Length)];

      int retLen = cipher.ProcessBytes(plaintBytes, 0, plaintBytes.Length, encryptedBytes, 0);

      int aa = cipher.DoFinal(encryptedBytes, retLen);

      // The whole GetOutputSize buffer, which includes room for the tag, is returned as uppercase
      // hex pairs joined by dashes, such as "3F-A0-1C".
      return BitConverter.ToString(encryptedBytes);
    }
  }
}
