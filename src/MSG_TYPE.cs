/// <summary>
/// Constants, not an enum: SendMessage takes them as bytes without a cast.
/// </summary>
public static class MSG_TYPE
{
    public const byte MSG_TYPE_ITEM = 81;
    public const byte MSG_TYPE_BATTLE = 83;
}
