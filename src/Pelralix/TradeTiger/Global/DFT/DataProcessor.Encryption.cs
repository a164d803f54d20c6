namespace Pelralix.TradeTiger.Global.DFT
{
    using System.Security.Cryptography;
    using System.Text;

    public partial class DataProcessor
    {
        /// <summary>
        /// The GCM key and nonce are the ASCII bytes of the key text.
        /// </summary>
        private static void SetKeys(string keyText)
        {
            _key = Encoding.ASCII.GetBytes(keyText);
            _iv = Encoding.ASCII.GetBytes(keyText);
        }

        /// <summary>
        /// Encrypts the data with the RSA public key given as its XML text; the handshake key the
        /// request names is not part of the RSA block.
        /// </summary>
        public string Encrypt(string text) { return Transform(text); }

        public string Decrypt(string text) { return ReTransform(text); }

        internal static byte[] RSAEncrypt(byte[] data, byte[] publicKey, byte[] handshakeKey)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(Encoding.UTF8.GetString(publicKey));
                return rsa.Encrypt(data, false);
            }
        }
    }
}
