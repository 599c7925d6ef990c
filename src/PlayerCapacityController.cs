using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The capacity objects the player carries out of an injured scene.
/// </summary>
public static class PlayerCapacityController
{
	public static List<GameObject> CapacityList = new List<GameObject>();
}
