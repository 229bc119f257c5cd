/*
 * Holds four big numbers built from received byte arrays. From an account and a token, it derives
 * the client values A, M and m2 through the Srp6 helpers.
 */
using System;
using System.Net.Sockets;
using mClient.Crypt;

public class SSLManager
{
    #region Variables
    public BigInteger B;
    public BigInteger g;
    public BigInteger N;

    public BigInteger s;
    #endregion

    #region Constructors
    public SSLManager(byte[] params_B, byte[] params_g, byte[] params_N, byte[] params_s)
    {
        B = new BigInteger(params_B);
        g = new BigInteger(params_g);
        N = new BigInteger(params_N);

        s = new BigInteger(params_s);
    }
    #endregion

    #region Public
    /// <summary>
    /// 计算A M1
    /// </summary>
    public void GetAAndM(string account, string token, out BigInteger A, out BigInteger M, out byte[] m2)
    {
        string passwordEncode = CryptographyManager.instance.GetStringMd5(token);
        Srp6 srp6 = new Srp6(N, g);
        BigInteger S, a, u;

        byte[] logonHash = Srp6.GetLogonHash(account, passwordEncode);
        BigInteger x = Srp6.Getx(s, logonHash);

        // Picks a new random a until S is non-negative and its getBytes form is exactly 32 bytes.
        // Each retry recomputes A and u, so they always match the final a.
        do
        {
            a = BigInteger.Random(256);
            A = srp6.GetA(a);
            u = Srp6.Getu(A, B);
            S = srp6.ClientGetS(a, B, x, u);
        }
        while (S < 0 || S.getBytes().Length != 32);

        BigInteger k = new BigInteger(Srp6.ShaInterleave(S));
        M = srp6.GetM(account, s, A, B, k);
        m2 = Srp6.GetM2(A, M, k);
    }
    #endregion
}
