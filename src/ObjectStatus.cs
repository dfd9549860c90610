using UnityEngine;

/// <summary>
/// Pickup state of an item: Empty when not yet taken, Picked when carried, Used when spent.
/// </summary>
public enum ObjectStatus {
	Empty, Picked, Used
}
