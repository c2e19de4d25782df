using UnityEngine;

/// <summary>
/// The arrow that points the way to the last task.
/// </summary>
public class Arrow2 : MonoBehaviour {
}
