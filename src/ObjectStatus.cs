using UnityEngine;

/// <summary>
/// Pickup state of an item: NotPicked when not yet taken, Picked when carried, Used when spent.
/// </summary>
public enum ObjectStatus {
	NotPicked, Picked, Used
}
