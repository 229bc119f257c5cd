/// <summary>
/// RC4 stream cipher. Each call starts from the key afresh, so the same call both encrypts and
/// decrypts a frame.
/// </summary>
public static class RC4
{
    public static byte[] Encrypt(byte[] _arrKey, byte[] _arrData)
    {
        byte[] _arrS = new byte[256];
        for (int i = 0; i < 256; ++i)
        {
            _arrS[i] = (byte)i;
        }
        for (int i = 0, j = 0; i < 256; ++i)
        {
            j = (j + _arrS[i] + _arrKey[i % _arrKey.Length]) & 0xFF;
            byte _byTemp = _arrS[i];
            _arrS[i] = _arrS[j];
            _arrS[j] = _byTemp;
        }

        byte[] _arrResult = new byte[_arrData.Length];
        for (int n = 0, i = 0, j = 0; n < _arrData.Length; ++n)
        {
            i = (i + 1) & 0xFF;
            j = (j + _arrS[i]) & 0xFF;
            byte _byTemp = _arrS[i];
            _arrS[i] = _arrS[j];
            _arrS[j] = _byTemp;
            _arrResult[n] = (byte)(_arrData[n] ^ _arrS[(_arrS[i] + _arrS[j]) & 0xFF]);
        }
        return _arrResult;
    }
}
