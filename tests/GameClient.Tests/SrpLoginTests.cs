/*
 * Speaks the gate protocol by hand over a TCP socket to a GameServerStandIn. It verifies a
 * platform token, asks for the SRP-6 challenge, sends the proof that SSLManager computes and reads
 * back the result code. Exchange frames one request with GateConnection.Frame and reads one
 * length-prefixed reply, so calls must stay in strict request-reply order on a single stream. The
 * proof is run once with the account's token and once with another, and only the first may pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using mClient.Crypt;
using Xunit;

/// <summary>
/// The login proof: the client's SSLManager computes A and M from the server's SRP-6 challenge,
/// and the game-server stand-in's side of SRP-6 accepts it only for the account's own token.
/// </summary>
public class SrpLoginTests
{
    private static byte[] Exchange(NetworkStream stream, byte byMain, byte bySub, byte[] arrBody, out byte byReplySub)
    {
        byte[] arrFrame = GateConnection.Frame(byMain, bySub, arrBody);
        stream.Write(arrFrame, 0, arrFrame.Length);
        byte[] arrLen = new byte[2];
        // The 2-byte prefix, read with BitConverter in machine byte order, counts the reply bytes
        // that follow it; ReadExactly blocks until all of them have arrived.
        stream.ReadExactly(arrLen, 0, 2);
        byte[] arrReply = new byte[BitConverter.ToUInt16(arrLen, 0)];
        stream.ReadExactly(arrReply, 0, arrReply.Length);
        // Byte 2 of the reply is the sub code, which the caller receives through the out
        // parameter.
        byReplySub = arrReply[2];
        return arrReply.Skip(7).ToArray();      // flags, main, sub, serial
    }

    private static int ProofResult(string szProofToken)
    {
        GameServerStandIn server = new GameServerStandIn();
        int iGate = GameSession.FreePort();
        // Three free ports are taken, and only the middle one, the gate, is dialled here.
        server.Start(GameSession.FreePort(), iGate, GameSession.FreePort());
        try
        {
            using (TcpClient client = new TcpClient("127.0.0.1", iGate))
            {
                NetworkStream stream = client.GetStream();
                byte bySub;
                string szToken = PlatformSDK.HTSDKPlatform.TokenFor("player1");
                byte[] arrKey = Exchange(stream, 10, 2, new MSG_CA_VERIFY_SDK_TOKEN_SYN(eToken_Channel.eToken_Channel_HT, szToken, "player1", "").GetBytes(), out bySub);
                // The session key arrives as a fixed-width field, so the NUL padding is removed
                // before the key is sent back and passed to GetAAndM.
                string szSessionKey = new MSG_CA_VERIFY_SDK_TOKEN_ACK(new List<byte>(arrKey)).m_szSessionKey.Replace("\0", "");
                byte[] arrChallenge = Exchange(stream, 10, 5, new MSG_CA_SRP_LOGIN_SYN(szSessionKey, eToken_Channel.eToken_Channel_SRP).GetBytes(), out bySub);
                MSG_CA_SRP_LOGIN_ACK challenge = new MSG_CA_SRP_LOGIN_ACK(new List<byte>(arrChallenge));

                BigInteger A, M;
                byte[] arrM2;
                // The server's B, g, N and s seed SSLManager, and A and M are derived from the
                // session key and the given token, so a different token yields an M the server
                // refuses.
                new SSLManager(challenge.B, challenge.g, challenge.N, challenge.s).GetAAndM(szSessionKey, szProofToken, out A, out M, out arrM2);
                byte[] arrResult = Exchange(stream, 10, 8, new MSG_CA_LOGIN_PROOF_SYN(A, M).GetBytes(), out bySub);

                // A reply with any sub code other than 9 fails the test here.
                Assert.Equal(9, bySub);
                return BitConverter.ToInt32(arrResult, 0);
            }
        }
        finally
        {
            // The server is stopped even when an assertion throws.
            server.Stop();
        }
    }

    [Fact]
    public void TheProofIsAcceptedForTheAccountsTokenAndRefusedForAnother()
    {
        Assert.Equal((int)eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_SUCCESS, ProofResult(PlatformSDK.HTSDKPlatform.TokenFor("player1")));
        Assert.Equal((int)eSRP6_RESULTCODE.RC_GATE_SRP6VERIFY_FAILED, ProofResult(PlatformSDK.HTSDKPlatform.TokenFor("someone-else")));
    }
}
