using UnityEngine;

/// <summary>
/// The game's debug log: a message, formatted with its arguments when there are any.
/// </summary>
public static class MyDebugger
{
    public static void Log(string _szFormat, params object[] _arrArgs)
    {
        Debug.Log(_arrArgs == null || _arrArgs.Length == 0 ? _szFormat : string.Format(_szFormat, _arrArgs));
    }
}
