using UnityEngine;

/// <summary>
/// Marks the selection camera.
/// </summary>
public class LionSelectionCamera : MonoBehaviour
{
}
