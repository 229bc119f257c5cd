using UnityEngine;

/// <summary>
/// Reports a broken expectation and lets the caller go on.
/// </summary>
public static class UnityAssert
{
    public static void Assert(bool _bCondition, string _szMessage)
    {
        if (!_bCondition)
        {
            Debug.LogError("Assert failed: " + _szMessage);
        }
    }
}
