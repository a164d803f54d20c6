/*
 * Encrypts and decrypts data with AES in GCM mode through BouncyCastle, using a 128-bit
 * authentication tag. A static key and IV are set once by SetKeys in the static constructor and
 * are read by the Encrypt and Decrypt overloads that take no key; the Customer variants pair a
 * caller's key with that static IV. The instance methods Transform and ReTransform wrap this in
 * UTF-8 text and Base64, while EncryptWithKey draws a fresh random IV and returns payload, IV and
 * ciphertext joined together. Failures are reported through GeneralEvents and come back as null
 * instead of exceptions.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    #region References

    using System;

    using Org.BouncyCastle.Crypto.Parameters;
    using Org.BouncyCastle.Crypto.Modes;
    using Org.BouncyCastle.Crypto.Engines;
    using Org.BouncyCastle.Security;

    #endregion

    public partial class DataProcessor
    {
        #region Declarations

        /// <summary>
        /// Source of the random IV drawn by EncryptWithKey.
        /// </summary>
        static readonly SecureRandom _random;
        static readonly int NonceBitSize;
        /// <summary>
        /// A 128-bit tag means every ciphertext is 16 bytes longer than its plaintext.
        /// </summary>
        static readonly int MacBitSize;
        static readonly int KeyBitSize;
        /// <summary>
        /// Read at call time by the parameterless Encrypt and Decrypt, by GetKey, and (_iv only) by
        /// the Customer variants.
        /// </summary>
        static byte[] _key;
        static byte[] _iv;
        static byte[] CustomerKey;
        
        #endregion
        static DataProcessor()
        {
            _random = new SecureRandom();
            NonceBitSize = 128;
            MacBitSize = 128;
            KeyBitSize = 256;
            _key = null;
            _iv = null;
            CustomerKey=null;
            // Runs once, before any member of the class is first used, so the static key and IV
            // are in place for the first call.
            SetKeys("16A1D595-7F65-46");
        }
        /// <summary>
        /// Output is plaintext plus tag, e.g. 20 plaintext bytes give a 36-byte result.
        /// </summary>
        internal static byte[] Encrypt(byte[] plainText)
        {
            try
            {
                var cipher = new GcmBlockCipher(new AesEngine());
                AeadParameters parameters = new AeadParameters(new KeyParameter(_key), MacBitSize, _iv, null);

                cipher.Init(true, parameters);

                //Generate Cipher Text With Auth Tag
                var cipherText = new byte[cipher.GetOutputSize(plainText.Length)];
                // ProcessBytes writes what it can now and returns its count; DoFinal writes the
                // rest and the tag at that offset, so without DoFinal the output lacks the tag.
                var len = cipher.ProcessBytes(plainText, 0, plainText.Length, cipherText, 0);
                cipher.DoFinal(cipherText, len);
                return cipherText;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "Encrypt" + ex.ExceptionAsString());
                // Callers must check for null, as failures do not throw.
                return null;
            }
        }

        /// <summary>
        /// The parameter named _iv hides the static field, so the caller's IV is the one used here.
        /// </summary>
        internal static byte[] Encrypt(byte[] plainText, byte[] key, byte[] _iv)
        {
            try
            {
                var cipher = new GcmBlockCipher(new AesEngine());
                AeadParameters parameters = new AeadParameters(new KeyParameter(key), MacBitSize, _iv, null);

                cipher.Init(true, parameters);

                //Generate Cipher Text With Auth Tag
                var cipherText = new byte[cipher.GetOutputSize(plainText.Length)];
                var len = cipher.ProcessBytes(plainText, 0, plainText.Length, cipherText, 0);
                cipher.DoFinal(cipherText, len);
                return cipherText;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "Encrypt" + ex.ExceptionAsString());
                return null;
            }
        }

        /// <summary>
        /// DoFinal checks the tag and throws on a mismatch, so a wrong key, wrong IV or altered
        /// input gives null instead of partial plaintext; output is the input length minus 16.
        /// </summary>
        internal static byte[] Decrypt(byte[] cipherText, byte[] key, byte[] _iv)
        {
            try
            {
                var cipher = new GcmBlockCipher(new AesEngine());
                AeadParameters parameters = new AeadParameters(new KeyParameter(key), MacBitSize, _iv, null);

                cipher.Init(false, parameters);

                //Generate Plain Text
                var plainText = new byte[cipher.GetOutputSize(cipherText.Length)];
                var len = cipher.ProcessBytes(cipherText, 0, cipherText.Length, plainText, 0);
                cipher.DoFinal(plainText, len);

                return plainText;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "Decrypt" + ex.ExceptionAsString());
                return null;
            }

        }

        /// <summary>
        /// The caller's key is combined with the static IV; the inner Encrypt already catches its
        /// own errors and returns null.
        /// </summary>
        internal static byte[] CustomerEncrypt(byte[] plainText, byte[] key)
        {
            try
            {
                return Encrypt(plainText, key, _iv);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "CustomerEncrypt" + ex.ExceptionAsString());
                return null;
            }
        }

        internal static byte[] Decrypt(byte[] cipherText)
        {
            try
            {
                var cipher = new GcmBlockCipher(new AesEngine());
                AeadParameters parameters = new AeadParameters(new KeyParameter(_key), MacBitSize, _iv, null);

                cipher.Init(false, parameters);

                //Generate Plain Text
                var plainText = new byte[cipher.GetOutputSize(cipherText.Length)];
                var len = cipher.ProcessBytes(cipherText, 0, cipherText.Length, plainText, 0);
                cipher.DoFinal(plainText, len);

                return plainText;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "Decrypt" + ex.ExceptionAsString());
                return null;
            }
        }

        internal static byte[] CustomerDecrypt(byte[] cipherText, byte[] key)
        {
            try
            {
                return Decrypt(cipherText, key, _iv);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "CustomerEncrypt" + ex.ExceptionAsString());
                return null;
            }
        }

        /// <summary>
        /// Returns the static array itself, so changes made by the caller alter the key used by
        /// later calls.
        /// </summary>
        internal static byte[] GetKey()
        {
            return _key;

        }  
                


        public string Transform(string text)
        {
            return EncryptText(text);
        }

        public string ReTransform(string decryptedText)
        {
            return DecryptText(decryptedText);
        }

        private string EncryptText(string text)
        {
            try
            {
                // Null or empty text is returned unchanged, so an empty string is never encrypted.
                if (string.IsNullOrEmpty(text))
                    return text;
                // If Encrypt returns null, ToBase64String throws, the catch below logs it, and
                // null is returned.
                return Convert.ToBase64String(Encrypt(System.Text.Encoding.UTF8.GetBytes(text)));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "EncryptText" + ex.ExceptionAsString());
            }
            return null;
        }

        /// <summary>
        /// Key and IV come from the ASCII bytes of the strings, so the key string must be 16, 24 or
        /// 32 characters for AES; otherwise Encrypt returns null and this returns null as well.
        /// </summary>
        public static string Encryp(string text,string keys,string ivs)
        {
            try
            {
                byte[] key = System.Text.Encoding.ASCII.GetBytes(keys);
                byte[] iv = System.Text.Encoding.ASCII.GetBytes(ivs);
                

                if (string.IsNullOrEmpty(text))
                    return text;
                return Convert.ToBase64String(Encrypt(System.Text.Encoding.ASCII.GetBytes(text), key, iv));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "EncryptText" + ex.ExceptionAsString());
            }
            return null;
        }

        private string DecryptText(string text)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                    return text;
                // Text that is not valid Base64 throws here and ends as null.
                byte[] bytes = Convert.FromBase64String(text);
                // A failed tag check makes Decrypt return null, GetString then throws, and null is
                // returned.
                return System.Text.Encoding.UTF8.GetString(Decrypt(bytes));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "DecryptText" + ex.ExceptionAsString());
            }
            return null;
        }

        /// <summary>
        /// The non-secret payload is authenticated as associated data and also placed in the clear
        /// at the front of the result.
        /// </summary>
        public static byte[] EncryptWithKey(byte[] messageToEncrypt, byte[] key, byte[] nonSecretPayload=null)
        {
            try
            {
                // Replacing null with an empty array lets the length and copy steps below run
                // unchanged.
                nonSecretPayload = nonSecretPayload ?? new byte[] { };
                var iv = new byte[16];
                // A new 16-byte IV is drawn on every call and stored in the message, so decryption
                // needs no separate IV.
                _random.NextBytes(iv);
                var cipher = new GcmBlockCipher(new AesEngine());
                var parameters = new AeadParameters(new KeyParameter(key), 128, iv, nonSecretPayload);
                cipher.Init(true, parameters);

                //Generate Cipher Text With Auth Tag
                var cipherText = new byte[cipher.GetOutputSize(messageToEncrypt.Length)];
                var len = cipher.ProcessBytes(messageToEncrypt, 0, messageToEncrypt.Length, cipherText, 0);
                cipher.DoFinal(cipherText, len);

                //Assemble Message
                //message = nonSecretPayload + iv + cipherText
                byte[] message =  new byte[nonSecretPayload.Length + iv.Length + cipherText.Length];
                // Layout is payload, IV, ciphertext with tag, e.g. a 4-byte payload and 10-byte
                // message give 4 + 16 + 26 = 46 bytes.
                Array.Copy(nonSecretPayload, 0, message, 0, nonSecretPayload.Length);
                Array.Copy(iv, 0, message, nonSecretPayload.Length, iv.Length);
                Array.Copy(cipherText, 0, message, nonSecretPayload.Length + iv.Length, cipherText.Length);

                return message;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fire(null, "EncrypWithKey" + ex.ExceptionAsString());
                return null;
            }
        }

    }
}
