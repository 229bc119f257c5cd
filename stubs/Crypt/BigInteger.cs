// Stand-in for the client's SRP-6 big-number type (mClient.Crypt.BigInteger), a thin wrapper over
// System.Numerics.BigInteger written from its callers (SSLManager, Login, LoginManager, AutoReConnect,
// MySDKManager).
// Byte order: unsigned little-endian magnitude. SSLManager/Login pad A (32 bytes) and M1 (20 bytes)
// with zeros at the END of getBytes(), which leaves the value unchanged only if the last byte is the
// most significant; SSLManager's `S.getBytes().Length != 32` needs the minimal-length magnitude.
global using mClient.Crypt;

using System.Security.Cryptography;
using NBig = System.Numerics.BigInteger;

namespace mClient.Crypt
{
    public class BigInteger
    {
        private readonly NBig m_value;

        private BigInteger(NBig value)
        {
            m_value = value;
        }

        /// <summary>Reads an unsigned little-endian magnitude.</summary>
        public BigInteger(byte[] bytes)
        {
            m_value = new NBig(bytes, true, false);
        }

        /// <summary>Minimal-length unsigned little-endian magnitude (the value must not be negative).</summary>
        public byte[] getBytes()
        {
            return m_value.ToByteArray(true, false);
        }

        public static explicit operator byte[](BigInteger value)
        {
            return value.getBytes();
        }

        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        /// <summary>A uniformly random non-negative number below 2^bits (bits a multiple of 8).</summary>
        public static BigInteger Random(int bits)
        {
            return new BigInteger(RandomNumberGenerator.GetBytes(bits / 8));
        }

        /// <summary>this^exponent mod modulus; negative when this is negative and the power is odd.</summary>
        public BigInteger ModPow(BigInteger exponent, BigInteger modulus)
        {
            return new BigInteger(NBig.ModPow(m_value, exponent.m_value, modulus.m_value));
        }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.m_value + b.m_value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.m_value - b.m_value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.m_value * b.m_value); }
        public static BigInteger operator %(BigInteger a, BigInteger b) { return new BigInteger(a.m_value % b.m_value); }
        public static bool operator <(BigInteger a, BigInteger b) { return a.m_value < b.m_value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.m_value > b.m_value; }
    }
}
