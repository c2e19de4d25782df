using UnityEngine;

/// <summary>
/// The arrow that points the way to the tasks before the last one.
/// </summary>
public class Arrow1 : MonoBehaviour {
}
