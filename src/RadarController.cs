using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The radar of a mission part: the enemies it tracks, and the kinds of binoculars and radar the
/// player can equip.
/// </summary>
public class RadarController : MonoBehaviour {

	public enum BINOCOLAR_DEVICES { BASIC, ADCANCE }
	public enum RADAR_DEVICES { BEEP_DISTANCE, BEEP_DISTANCE_DIRECTION, ADVANCE }

	public List<GameObject> enemies = new List<GameObject>();

	public void AddEnemy(GameObject enemy)
	{
		if (!enemies.Contains(enemy))
			enemies.Add(enemy);
	}

	public void RemoveEnemy(GameObject enemy)
	{
		enemies.Remove(enemy);
	}
}
