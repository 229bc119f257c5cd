/// <summary>
/// Constants, not an enum: MakeWord takes them without a cast.
/// </summary>
public static class ePackType
{
    public const byte PACK_MAIL = 86;
    public const byte PACK_ACHIEVEMENT = 91;
}
