using UnityEngine;

/// <summary>
/// The mission stats panel of the missions screen.
/// </summary>
public class MissionStatsController : MonoBehaviour
{
}
