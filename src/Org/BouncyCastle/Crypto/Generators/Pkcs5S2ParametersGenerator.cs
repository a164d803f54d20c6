using System;
using Org.BouncyCastle.Utilities;

using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Utilities;

namespace Org.BouncyCastle.Crypto.Generators
{
	/**
	* Generate derived parameters for password-based encryption algorithms using
	* a PKCS 5 V2.0 Scheme 2 (PBES2). Note this generator is limited to the
	* ability to produce keys no larger than the underlying Mac size.
	*/
	internal class Pkcs5S2ParametersGenerator
	{
        private readonly IMac hMac = new HMac(new Org.BouncyCastle.Crypto.Digests.Sha1Digest());
		/**
		* construct a PKCS5 Scheme 2 Parameters generator.
		*/
		public Pkcs5S2ParametersGenerator()
		{
		}

		private void F(
			byte[]	P,
			byte[]	S,
			int				c,
			byte[]	buf,
			byte[]	outBytes,
			int				outOff)
		{
			byte[]	state = new byte[hMac.GetMacSize()];

			ICipherParameters param = new KeyParameter(P);

			hMac.Init(param);

			if (S != null)
			{
				hMac.BlockUpdate(S, 0, S.Length);
			}

			hMac.BlockUpdate(buf, 0, buf.Length);

			hMac.DoFinal(state, 0);

			Array.Copy(state, 0, outBytes, outOff, state.Length);

			for (int count = 1; count != c; count++)
			{
				hMac.Init(param);
				hMac.BlockUpdate(state, 0, state.Length);
				hMac.DoFinal(state, 0);

				for (int j = 0; j != state.Length; j++)
				{
					outBytes[outOff + j] ^= state[j];
				}
			}
		}

		private void IntToOctet(
			byte[]	buf,
			int				i)
		{

			buf[0] = (byte)((uint)i >> 24);
			buf[1] = (byte)((uint)i >> 16);
			buf[2] = (byte)((uint)i >> 8);
			buf[3] = (byte)i;
		}

		/**
		* creates a derived key of dkLen bytes length.
		* <p>
		* NOTE: this generator is limited to the ability to produce keys no
		* larger than the underlying Mac size.
		*
		* @param dkLen the length, in bytes, of the derived key.
		* @return a derived key parameter (KeyParameter).
		*/
        public byte[] GenerateDerivedMacParameters(
            int dkLen, byte[] P, byte[] S, int c)
        {
            int hLen = hMac.GetMacSize();
            int l = (dkLen + hLen - 1) / hLen;
            byte[] iBuf = new byte[4];
            byte[] outBytes = new byte[l * hLen];

            for (int i = 1; i <= l; i++)
            {
                // Increment the value in 'iBuf'
                IntToOctet(iBuf, i);

                F(P, S, c, iBuf, outBytes, (i - 1) * hLen);
            }

            byte[] res = new byte[dkLen];
            Array.Copy(outBytes, 0, res, 0, dkLen);
            return res;
        }
    }
}
