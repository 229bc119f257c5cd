/// <summary>
/// Byte-sized login channel identifiers with None as 0. Values run to 16, with eToken_Channel_Max
/// at 15 and eToken_Channel_SRP numbered after it at 16.
/// </summary>
public enum eToken_Channel : byte
{
    eToken_Channel_None = 0,
    eToken_Channel_KuaiYong = 1,
    eToken_Channel_Simulater = 2,
    eToken_Channel_Default = 3,
    eToken_Channel_91 = 4,
    eToken_Channel_PP = 5,
    eToken_Channel_XY = 6,
    eToken_Channel_I4 = 7,
    eToken_Channel_HaiMa = 8,
    eToken_Channel_KuaiFa = 9,
    eToken_Channel_ITools = 10,
    eToken_Channel_tb = 11,
    eToken_Channel_IIApple = 12,
    eToken_Channel_HT = 13,
    eToken_Channel_PJ = 14,
    eToken_Channel_Max = 15,
    eToken_Channel_SRP = 16,
}
