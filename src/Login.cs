/*
 * Defines the login and reconnection messages, whose payloads are byte arrays stored in fixed-size
 * slots sized by CONST_DATA. The two ACKs carrying B, g, N and s write each array as a length
 * byte, the used bytes, then zero padding to its slot size. Their Init reads the length, keeps
 * that many bytes and discards the rest of the slot. The SYNs carrying A and M1 have no length
 * byte: they pad on write and read back whole slots. Session keys are always read as
 * SPR6_sessionkey_Len bytes, after any result fields the base class handles.
 */
using System.Collections.Generic;
using System.Text;

public class MSG_CA_SRP_LOGIN_ACK : MSG_BASE
{
    public byte B_len;
    public byte[] B;
    public byte g_len;
    public byte[] g;
    public byte N_len;
    public byte[] N;
    public byte s_len;
    public byte[] s;

    public MSG_CA_SRP_LOGIN_ACK(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        // Example: with a length byte of 5, five bytes go into B, and the loop below reads and
        // discards the remaining slot positions, so the next read lands on g_len.
        B_len = GetByte(_bytes);
        B = new byte[B_len];
		for (int i=0;i<B_len;i++){
			B[i]=GetByte(_bytes);
		}
		// Runs from the length up to SPR6_B_LEN, so a length at or above the slot size discards
		// nothing.
		for(int i=B_len;i<CONST_DATA.SPR6_B_LEN;i++){
			GetByte(_bytes);
		}
		
        // g, N and s follow the same length, data and padding pattern, each with its own slot
        // constant.
        g_len = GetByte(_bytes);
        g = new byte[g_len];
		for (int i=0;i<g_len;i++)
            g[i] = GetByte(_bytes);
		for (int i=g_len;i<CONST_DATA.SPR6_g_Len;i++)
			GetByte(_bytes);
		
        N_len = GetByte(_bytes);
        N = new byte[N_len];
		for (int i=0;i<N_len;i++)
            N[i] = GetByte(_bytes);
		for(int i=N_len;i<CONST_DATA.SPR6_N_Len;i++){
			GetByte(_bytes);
		}
		
        s_len = GetByte(_bytes);
        s = new byte[s_len];
		for (int i=0;i<s_len;i++){
			s[i]=GetByte(_bytes);
		}
		for(int i=s_len;i<CONST_DATA.SPR6_s_Len;i++){
			GetByte(_bytes);
		}
    }

    /// <summary>
    /// Each value is written with its length byte and zero-padded to its full slot, matching what
    /// Init reads.
    /// </summary>
    public override byte[] GetBytes()
    {
		List<byte> bytes=new List<byte>();
		// The length byte goes first so that Init knows how much of the slot is data.
		bytes.Add(B_len);
		// Writes the B_len bytes of B, then zero-pads the rest of the 32-byte slot.
		for(int i=0;i<B_len;i++){
			bytes.Add(B[i]);
		}
		for(int i=B_len;i<CONST_DATA.SPR6_B_LEN;i++){
			bytes.Add(0);
		}
		
		// B_len, g_len, N_len and s_len must match their arrays; the copy loops index by these
		// bytes, not by Length.
		bytes.Add(g_len);
		for(int i=0;i<g_len;i++){
			bytes.Add(g[i]);
		}
		for(int i=g_len;i<CONST_DATA.SPR6_g_Len;i++){
			bytes.Add(0);
		}
		
		bytes.Add(N_len);
		for(int i=0;i<N_len;i++){
			bytes.Add(N[i]);
		}
		for(int i=N_len;i<CONST_DATA.SPR6_N_Len;i++){
			bytes.Add(0);
		}
		
		bytes.Add(s_len);
		for(int i=0;i<s_len;i++){
			bytes.Add(s[i]);
		}
		for(int i=s_len;i<CONST_DATA.SPR6_s_Len;i++){
			bytes.Add(0);
		}
		
		return bytes.ToArray();
    }
}

/// <summary>
/// Carries no fields beyond those of CG_RESULT_MSG_BASE.
/// </summary>
public class MSG_CA_SRP_LOGIN_NAK : CG_RESULT_MSG_BASE
{
    public MSG_CA_SRP_LOGIN_NAK(List<byte> _bytes) : base(_bytes) { }
}

public class MSG_CA_LOGIN_PROOF_SYN : MSG_BASE
{
    public byte[] A;
    public byte[] M1;

    /// <summary>
    /// Takes whatever getBytes returns for each value; GetBytes later pads each one to its slot.
    /// </summary>
    public MSG_CA_LOGIN_PROOF_SYN(BigInteger _A, BigInteger _M1)
    {
        A = _A.getBytes();
        M1 = _M1.getBytes();
    }

    public MSG_CA_LOGIN_PROOF_SYN(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        // No length byte is written, unlike the ACK messages; a 3-byte A becomes 3 data bytes
        // followed by SPR6_A_Len minus 3 zeros.
        for (int i = 0; i < A.Length; i++) bytes.Add(A[i]);
        for (int i = A.Length; i < CONST_DATA.SPR6_A_Len; i++) bytes.Add(0);
        for (int i = 0; i < M1.Length; i++) bytes.Add(M1[i]);
        for (int i = M1.Length; i < CONST_DATA.SPR6_M_Len; i++) bytes.Add(0);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        // Reads whole slots, so after a round trip A and M1 have full slot length, with any
        // padding kept as trailing zeros.
        A = new byte[CONST_DATA.SPR6_A_Len];
        for (int i = 0; i < CONST_DATA.SPR6_A_Len; i++) A[i] = GetByte(_bytes);
        M1 = new byte[CONST_DATA.SPR6_M_Len];
        for (int i = 0; i < CONST_DATA.SPR6_M_Len; i++) M1[i] = GetByte(_bytes);
    }


}

/// <summary>
/// Extends the base result message with a session key placed after the base fields.
/// </summary>
public class MSG_CA_LOGIN_PROOF_ACK : CG_RESULT_MSG_BASE
{
    public byte[] m_sSessionKeyNumber;

    public MSG_CA_LOGIN_PROOF_ACK(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        // The base fields go first, matching Init, which calls base.Init before reading the key.
        bytes.AddRange(base.GetBytes());

        // Uses a fresh all-zero key only when none is stored; otherwise the stored key is serialized.
        if (m_sSessionKeyNumber == null)
            m_sSessionKeyNumber = new byte[CONST_DATA.SPR6_sessionkey_Len];

        // A stored key must hold at least SPR6_sessionkey_Len bytes; only that many are written,
        // and any extra bytes are left out.
        for (int i = 0; i < CONST_DATA.SPR6_sessionkey_Len; i++)
            bytes.Add(m_sSessionKeyNumber[i]);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);

        m_sSessionKeyNumber = new byte[CONST_DATA.SPR6_sessionkey_Len];

        for (int i = 0; i < CONST_DATA.SPR6_sessionkey_Len; i++)
            m_sSessionKeyNumber[i] = GetByte(_bytes);

    }

}

/// <summary>
/// Carries only a session key, always SPR6_sessionkey_Len bytes long on the wire.
/// </summary>
public class MSG_CA_LOGIN_RECONNECTION_SYN : MSG_BASE
{
    public byte[] m_sSessionKeyNumber;

    public MSG_CA_LOGIN_RECONNECTION_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Keeps the caller's array by reference, so changes made to it before GetBytes show up in the
    /// output.
    /// </summary>
    public MSG_CA_LOGIN_RECONNECTION_SYN(byte[] _sSessionKeyNumber)
    {
        m_sSessionKeyNumber = _sSessionKeyNumber;
    }

    protected override void Init(List<byte> _bytes)
    {

        m_sSessionKeyNumber = new byte[CONST_DATA.SPR6_sessionkey_Len];

        for (int i = 0; i < CONST_DATA.SPR6_sessionkey_Len; i++)
            m_sSessionKeyNumber[i] = GetByte(_bytes);
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        // Indexes by the constant, so the array must hold at least SPR6_sessionkey_Len bytes.
        for (int i = 0; i < CONST_DATA.SPR6_sessionkey_Len; i++)
            bytes.Add(m_sSessionKeyNumber[i]);

        return bytes.ToArray();
    }
}



/// <summary>
/// Has the same field layout as MSG_CA_SRP_LOGIN_ACK, read and written by identical steps, so a
/// change to one layout must be made in both.
/// </summary>
public class MSG_CA_LOGIN_RECONNECTION_ACK : MSG_BASE
{
    public byte B_len;
    public byte[] B;
    public byte g_len;
    public byte[] g;
    public byte N_len;
    public byte[] N;
    public byte s_len;
    public byte[] s;

    public MSG_CA_LOGIN_RECONNECTION_ACK(List<byte> _bytes) : base(_bytes) { }

    protected override void Init(List<byte> _bytes)
    {
        B_len = GetByte(_bytes);
        B = new byte[B_len];
        for (int i = 0; i < B_len; i++)
        {
            B[i] = GetByte(_bytes);
        }
        for (int i = B_len; i < CONST_DATA.SPR6_B_LEN; i++)
        {
            GetByte(_bytes);
        }

        g_len = GetByte(_bytes);
        g = new byte[g_len];
        for (int i = 0; i < g_len; i++)
            g[i] = GetByte(_bytes);
        for (int i = g_len; i < CONST_DATA.SPR6_g_Len; i++)
            GetByte(_bytes);

        N_len = GetByte(_bytes);
        N = new byte[N_len];
        for (int i = 0; i < N_len; i++)
            N[i] = GetByte(_bytes);
        for (int i = N_len; i < CONST_DATA.SPR6_N_Len; i++)
        {
            GetByte(_bytes);
        }

        s_len = GetByte(_bytes);
        s = new byte[s_len];
        for (int i = 0; i < s_len; i++)
        {
            s[i] = GetByte(_bytes);
        }
        for (int i = s_len; i < CONST_DATA.SPR6_s_Len; i++)
        {
            GetByte(_bytes);
        }
    }

    /// <summary>
    /// B, g, N and s are each written zero-padded to their full slots, so the sizes match
    /// Init.
    /// </summary>
    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        bytes.Add(B_len);
        for (int i = 0; i < B_len; i++)
        {
            bytes.Add(B[i]);
        }
        for (int i = B_len; i < CONST_DATA.SPR6_B_LEN; i++)
        {
            bytes.Add(0);
        }

        bytes.Add(g_len);
        for (int i = 0; i < g_len; i++)
        {
            bytes.Add(g[i]);
        }
        for (int i = g_len; i < CONST_DATA.SPR6_g_Len; i++)
        {
            bytes.Add(0);
        }

        bytes.Add(N_len);
        for (int i = 0; i < N_len; i++)
        {
            bytes.Add(N[i]);
        }
        for (int i = N_len; i < CONST_DATA.SPR6_N_Len; i++)
        {
            bytes.Add(0);
        }

        bytes.Add(s_len);
        for (int i = 0; i < s_len; i++)
        {
            bytes.Add(s[i]);
        }
        for (int i = s_len; i < CONST_DATA.SPR6_s_Len; i++)
        {
            bytes.Add(0);
        }

        return bytes.ToArray();
    }
}

/// <summary>
/// Uses CG_ACK_RESULT_MSG_BASE, not the CG_RESULT_MSG_BASE that the login NAK uses, so its layout
/// comes from that base.
/// </summary>
public class MSG_CA_LOGIN_RECONNECTION_NAK : CG_ACK_RESULT_MSG_BASE
{
    public MSG_CA_LOGIN_RECONNECTION_NAK(List<byte> _bytes) : base(_bytes) { }
}

public class MSG_CA_LOGIN_RECONNECTION2_SYN : MSG_BASE
{
    public byte[] A;
    public byte[] M1;

    public MSG_CA_LOGIN_RECONNECTION2_SYN(List<byte> _bytes) : base(_bytes) { }

    /// <summary>
    /// Stores both arrays by reference, with no check on their lengths.
    /// </summary>
    public MSG_CA_LOGIN_RECONNECTION2_SYN(byte[] _A, byte[] _M1)
    {
        A = _A;
        M1 = _M1;
    }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();
        // Pads the same way as MSG_CA_LOGIN_PROOF_SYN, so the two requests share one byte layout.
        for (int i = 0; i < A.Length; i++) bytes.Add(A[i]);
        for (int i = A.Length; i < CONST_DATA.SPR6_A_Len; i++) bytes.Add(0);
        for (int i = 0; i < M1.Length; i++) bytes.Add(M1[i]);
        for (int i = M1.Length; i < CONST_DATA.SPR6_M_Len; i++) bytes.Add(0);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        A = new byte[CONST_DATA.SPR6_A_Len];
        for (int i = 0; i < CONST_DATA.SPR6_A_Len; i++) A[i] = GetByte(_bytes);
        M1 = new byte[CONST_DATA.SPR6_M_Len];
        for (int i = 0; i < CONST_DATA.SPR6_M_Len; i++) M1[i] = GetByte(_bytes);
    }


}

public class MSG_CA_LOGIN_RECONNECTION2_ACK : CG_ACK_RESULT_MSG_BASE
{
    public byte[] m_sSessionKeyNumber;

    public MSG_CA_LOGIN_RECONNECTION2_ACK(List<byte> _bytes) : base(_bytes) { }

    public override byte[] GetBytes()
    {
        List<byte> bytes = new List<byte>();

        bytes.AddRange(base.GetBytes());

        // Writes the array's own Length while Init always reads SPR6_sessionkey_Len bytes, so only
        // a key of exactly that size reads back unchanged.
        for (int i = 0; i < m_sSessionKeyNumber.Length; i++) bytes.Add(m_sSessionKeyNumber[i]);

        return bytes.ToArray();
    }

    protected override void Init(List<byte> _bytes)
    {
        base.Init(_bytes);

        m_sSessionKeyNumber = new byte[CONST_DATA.SPR6_sessionkey_Len];

        for (int i = 0; i < m_sSessionKeyNumber.Length; i++)
            m_sSessionKeyNumber[i] = GetByte(_bytes);
    }

}
