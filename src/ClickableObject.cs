using UnityEngine;

/// <summary>
/// Anything the player can click; InputController finds it on the collider a click hits and calls
/// Select.
/// </summary>
public abstract class ClickableObject : MonoBehaviour {
	public abstract void Select();
}
