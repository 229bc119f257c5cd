using UnityEngine;

/// <summary>
/// An empty script that plain classes add to a GameObject to run their coroutines.
/// </summary>
public class CoroutineRunner : MonoBehaviour
{
}
