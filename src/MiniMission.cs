using UnityEngine;

/// <summary>
/// A part of a mission, with the radar that tracks its enemies.
/// </summary>
public class MiniMission : MonoBehaviour
{
	public RadarController radarNew;
}
