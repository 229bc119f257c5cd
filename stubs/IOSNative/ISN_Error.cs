// Stand-in for the iOS Native store plugin (ISN_Error): the error of a failed store call.
public class ISN_Error
{
    public string Description;

    public ISN_Error(string description)
    {
        Description = description;
    }
}
