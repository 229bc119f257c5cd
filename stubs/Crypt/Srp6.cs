// Stand-in for the client's SRP-6 routines (mClient.Crypt.Srp6), written from SSLManager.GetAAndM:
// SRP-6 with SHA-1 and k = 3 (WoW-style), numbers as unsigned little-endian bytes (see BigInteger.cs).
//   logonHash = H(account ":" pwdMd5)      x = H(s | logonHash)       A = g^a mod N
//   u = H(A | B)                           S = (B - k*g^x)^(a + u*x) mod N
//   K = ShaInterleave(S) (40 bytes)        M1 = H(H(N) xor H(g) | H(account) | s | A | B | K)
//   M2 = H(A | M1 | K)
// H is SHA-1; numbers are hashed as their getBytes(), strings as UTF-8.
using System.Security.Cryptography;
using System.Text;

namespace mClient.Crypt
{
    public class Srp6
    {
        private readonly BigInteger m_N;
        private readonly BigInteger m_g;

        public Srp6(BigInteger N, BigInteger g)
        {
            m_N = N;
            m_g = g;
        }

        public static byte[] GetLogonHash(string account, string pwdMd5)
        {
            return SHA1.HashData(Encoding.UTF8.GetBytes(account + ":" + pwdMd5));
        }

        public static BigInteger Getx(BigInteger s, byte[] logonHash)
        {
            return new BigInteger(Hash(s.getBytes(), logonHash));
        }

        public BigInteger GetA(BigInteger a)
        {
            return m_g.ModPow(a, m_N);
        }

        public static BigInteger Getu(BigInteger A, BigInteger B)
        {
            return new BigInteger(Hash(A.getBytes(), B.getBytes()));
        }

        /// <summary>
        /// The base is not reduced, so S comes out negative when B &lt; k*g^x and the power is odd;
        /// SSLManager then draws a new a.
        /// </summary>
        public BigInteger ClientGetS(BigInteger a, BigInteger B, BigInteger x, BigInteger u)
        {
            return (B - 3 * m_g.ModPow(x, m_N)).ModPow(a + u * x, m_N);
        }

        /// <summary>SHA-1 of the even bytes and of the odd bytes of S, interleaved into 40 bytes.</summary>
        public static byte[] ShaInterleave(BigInteger S)
        {
            byte[] arrS = S.getBytes();
            byte[] arrEven = new byte[arrS.Length / 2];
            byte[] arrOdd = new byte[arrS.Length / 2];
            for (int i = 0; i < arrEven.Length; i++)
            {
                arrEven[i] = arrS[2 * i];
                arrOdd[i] = arrS[2 * i + 1];
            }
            byte[] arrHashEven = SHA1.HashData(arrEven);
            byte[] arrHashOdd = SHA1.HashData(arrOdd);
            byte[] arrK = new byte[40];
            for (int i = 0; i < 20; i++)
            {
                arrK[2 * i] = arrHashEven[i];
                arrK[2 * i + 1] = arrHashOdd[i];
            }
            return arrK;
        }

        public BigInteger GetM(string account, BigInteger s, BigInteger A, BigInteger B, BigInteger K)
        {
            byte[] arrNg = SHA1.HashData(m_N.getBytes());
            byte[] arrHashG = SHA1.HashData(m_g.getBytes());
            for (int i = 0; i < arrNg.Length; i++)
            {
                arrNg[i] ^= arrHashG[i];
            }
            byte[] arrUser = SHA1.HashData(Encoding.UTF8.GetBytes(account));
            return new BigInteger(Hash(arrNg, arrUser, s.getBytes(), A.getBytes(), B.getBytes(), K.getBytes()));
        }

        public static byte[] GetM2(BigInteger A, BigInteger M, BigInteger K)
        {
            return Hash(A.getBytes(), M.getBytes(), K.getBytes());
        }

        private static byte[] Hash(params byte[][] parts)
        {
            using (IncrementalHash sha = IncrementalHash.CreateHash(HashAlgorithmName.SHA1))
            {
                foreach (byte[] part in parts)
                {
                    sha.AppendData(part);
                }
                return sha.GetHashAndReset();
            }
        }
    }
}
