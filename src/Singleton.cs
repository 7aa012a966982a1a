using UnityEngine;

/// <summary>
/// A behaviour that scripts keep in a static field to run coroutines from static methods.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
}
