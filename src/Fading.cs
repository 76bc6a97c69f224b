using UnityEngine;

/// <summary>
/// Screen fade holder that HomeScreenUIManager looks up on its own object.
/// </summary>
public class Fading : MonoBehaviour
{
}
