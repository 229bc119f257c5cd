// Stand-in for the iOS Native store plugin (ISN_Result): the outcome of a store call.
public class ISN_Result
{
    public ISN_Error Error;

    public ISN_Result(string errorDescription)
    {
        Error = errorDescription == null ? null : new ISN_Error(errorDescription);
    }

    public bool IsSucceeded
    {
        get { return Error == null; }
    }

    public bool IsFailed
    {
        get { return Error != null; }
    }
}
