/// <summary>
/// Mail replies under ePackType.PACK_MAIL.
/// </summary>
public enum eMailSTC : byte
{
    eMailSTC_GetOneMailRes = 3,
    eMailSTC_GetMailPriceRes = 7,
    eMailSTC_DeleteOneMailRes = 9,
}
